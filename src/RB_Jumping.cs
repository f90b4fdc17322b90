using UnityEngine;

public class RB_Jumping: MonoBehaviour
{
    [Header("Double Jump/Normal Jump")]
    [SerializeField] public float jumpForce;            //how heigh the player will go with their first jump
    [SerializeField] public bool canDoubleJump;         //if the player can double jump or not
    [SerializeField] public float doubleJumpForce;      //how high the player will go with their second jump
    [SerializeField] public AudioSource doubleJumpAudio;        //sound when player double jumps
    [SerializeField] public AudioSource jumpAudio;              //sound when player jumps

    //Ground Check Variables
    [SerializeField] public float rayLength = 1f;       // the length of the raycast (how for it goes)
    [Header("Ground Check")]
    [SerializeField] public bool isGrounded;

    public RBMovement rbM;           //access to RBMovement script

    void Start()
    {

    }

    void Update()
    {
        //applying ray
        Ray ray = new Ray(transform.position, -transform.up);
        //draw the ray
        Debug.DrawRay(transform.position, -transform.up * rayLength);

        //check if the ray intersects (makes contact) with something
        if(Physics.Raycast(ray, out RaycastHit hit, rayLength))
        {
            // The ray starts at the pivot and points along local down, so rayLength must exceed
            // the distance from the pivot to the feet.
            isGrounded = true;
            Debug.Log("Grounded");

            //if player is grounded the they can double jump, cannot happen if they arent grounded
            canDoubleJump = true;
        }
        else
        {
            isGrounded = false;
            Debug.Log("not Grounded");
        }

        //Grounded Jump
        if(Input.GetKeyDown(KeyCode.Space) & isGrounded == true)
        {
            Jump();
        }

        //Double Jump
        //check if the player pressess space and whether or not theyre not grounded and can double jump
        if(Input.GetKeyDown(KeyCode.Space) & isGrounded == false & canDoubleJump == true)
        {
            // canDoubleJump is refilled only on the ground, so at most one air jump is possible
            // per time in the air.
            DoubleJump();
        }
    }

    void DoubleJump()
    {
        //accessing the reigidbody of the RBMovement script
        rbM.rb.AddForce(Vector3.up * doubleJumpForce, ForceMode.Impulse);       //upward force for player
        //as soon as it jumps turn off the ability to jump (need to be grounded)
        canDoubleJump = false;
        //play double jump sound
        doubleJumpAudio.Play();
    }

    //first jump (if grounded)
    void Jump()
    {
        jumpAudio.Play();           //play the jump sound
        rbM.rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
    }
}
