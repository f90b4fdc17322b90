using UnityEngine;

public class DoorController : MonoBehaviour
{
    public GameObject Instructions;
    /// <summary>
    /// This runs every physics step while overlapping, so E is checked here. A door needs the
    /// "Door" tag and an Animator on itself or a child.
    /// </summary>
    private void OnTriggerStay(Collider other) 
    {
        if (other.tag == "Door")
        {
            Instructions.SetActive(true);
            Animator animator = other.GetComponentInChildren<Animator>();
            if (Input.GetKeyDown(KeyCode.E))
            {
                animator.SetTrigger("OpenClose");
            }
        }

        
    }

    private void OnTriggerExit(Collider other) 
    {
        if (other.tag == "Door")
        {
            Instructions.SetActive(false);
        }
    }
}
