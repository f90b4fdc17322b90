using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class RBMovement : MonoBehaviour
{	//acess method
    private Vector3 playerInput;      //access to current player input, like WASD
    [Header("Debug")]
    public float currentPlayerSpeed;                   //acesss to how fast the player is currently going
    [Header("Important")]
    [SerializeField] public Rigidbody rb;             //player rigidbody comp
    [SerializeField] public Dash dash;

    //MOVEMENT VARIABLES
    [Header("PlayerMovment")]
    [SerializeField] public float walkSpeed;            //player move speed
    [SerializeField] public float sprintSpeed;
    [SerializeField] public bool isSprinting;

    [Header("Crouching")]
    [SerializeField] public CapsuleCollider cc;         //access to player collider
    [SerializeField] public bool isCrouched;            //if the player is crouching
    [SerializeField] public float defheight;            //access to collider height
    [SerializeField] public float crouchHeight;         //how much to crouch the player by
    [SerializeField] public float crouchSpeed;          //how fast the player crouches and un crouches
    [SerializeField] public float crouchLerp;          //lerp

    [Header("Sprint FOV")]
    [SerializeField] public float lerpTime;
    [SerializeField] public float defFOV = 90f;
    [SerializeField] public float sprintFOV;

    [Header("Dash Check")]
    public Dash dashCheck;
    public Animator dashText;
    public bool canDash;

    void Start()
    {
        currentPlayerSpeed = walkSpeed;     //when the game starts player will walk

        Cursor.lockState = CursorLockMode.Locked;       
        Cursor.visible = false;       
    }

    void Update()
    {
        // MovePlayer uses the input read last frame, because playerInput is refreshed after it.
        MovePlayer();
        Crouch();

        playerInput = new Vector3(
            Input.GetAxis("Horizontal"),
            0, Input.GetAxis("Vertical"));

        // canDash follows whether the Dash component is enabled, which the pickup switches on.
        if(dash.enabled == false)
        {
            canDash = false;    // dash state is off
        }
        else
        {
            canDash = true;     // dash state is on
        }

        // Pressing G before the dash is unlocked shows the cant-dash prompt for half a second of
        // real time.
        if (canDash == false)
        {
            if (Input.GetKeyDown(KeyCode.G))
            {
                StartCoroutine(CantDashWaitTime());
            }
        }
    }

    void MovePlayer()                           //player movement
    {
        Vector3 moveVec = transform.TransformDirection(playerInput) * currentPlayerSpeed;       //apply movement
        // Only horizontal velocity is replaced. Y is kept so gravity and jumps still act, but any
        // horizontal impulse is overwritten each frame.
        rb.velocity = new Vector3(moveVec.x, rb.velocity.y, moveVec.z);                         //access the y value of the rb
    
        //exiting and entering the crouch state
        if(Input.GetKey(KeyCode.C))
        {
            isCrouched = true;
        }
        else
            isCrouched = false;
    }

    void Crouch()                               //calculate crouching and change scale of the player
    {
        if(isCrouched)
        {
            // crouchLerp is a fixed fraction per frame, so the speed of change depends on frame
            // rate; e.g. 0.1 closes 10% of the remaining gap each frame.
            cc.height = Mathf.Lerp(cc.height, crouchHeight, crouchLerp);                            //apply the crouch height
            // RB_Sprinting also writes currentPlayerSpeed, so script execution order decides which
            // value holds in a frame.
            currentPlayerSpeed = Mathf.Lerp(currentPlayerSpeed, crouchSpeed, crouchLerp);           //change the speed of the player
        }
        if(!isCrouched)
        {
            cc.height = Mathf.Lerp(cc.height, defheight, crouchLerp);                               //exit the crouch
            currentPlayerSpeed = Mathf.Lerp(currentPlayerSpeed, walkSpeed , crouchLerp);            //put the player back into their original state
        }
    }
    IEnumerator CantDashWaitTime()
    {
        dashText.SetBool("CantDash", true);
        Debug.Log("Pressed");

        yield return new WaitForSecondsRealtime(0.5f);
        Debug.Log("Wait Done");

        dashText.SetBool("CantDash", false);

    }
}
