using UnityEngine;

public class DoorController : MonoBehaviour
{
    public GameObject Instructions;
    Animator animator;      //the door being stood at, none when away from doors

    // Key presses last one frame, so E is read here and not in the physics callbacks, which may
    // not run that frame.
    void Update()
    {
        if (animator != null && Input.GetKeyDown(KeyCode.E))
        {
            animator.SetTrigger("OpenClose");
        }
    }

    /// <summary>
    /// This runs every physics step while overlapping. A door needs the
    /// "Door" tag and an Animator on itself or a child.
    /// </summary>
    private void OnTriggerStay(Collider other) 
    {
        if (other.tag == "Door")
        {
            Instructions.SetActive(true);
            animator = other.GetComponentInChildren<Animator>();
        }

        
    }

    private void OnTriggerExit(Collider other) 
    {
        if (other.tag == "Door")
        {
            Instructions.SetActive(false);
            animator = null;
        }
    }
}
