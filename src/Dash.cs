using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Dash : MonoBehaviour			//class access
{
    public bool Disable;
    [Header("Required")]
    public Rigidbody rb;       //for applying the force
    public RBMovement rbM;
    public AudioSource dashWoosh;
    public Dash dash;
    public Animator cantDash;
    [Header("Dash Settings")]
    public float dashForce;     //apuing force to the rigid body component
    public bool canDash;        //if the player can dash or not (cool down)
    public bool isDashing;      //if the player is dashing or not (duration)

    [Header("FOV Settings")]
    public float dashFOV = 120f;
    [Header("Lerp From Default to Dash")]
    public float lerpTime;

    //Cooldoown handler
    [Header("Dash Cooldown")]
    public float cooldownTime = 2f;
    public float cooldownTimer;
    public TMP_Text cooldownTimerText;

    public float stopDashing;

    void Start()
    {
        canDash = true;
        rbM = GetComponentInParent<RBMovement>();
    }

    void Update()
    {
        if (!Disable)
        {
            // canDash stays false until Cooldown finishes, so repeated G presses add no extra
            // impulse.
            if (Input.GetKeyDown(KeyCode.G) && canDash)   //start dash duration
            {
                canDash = false;     //dash is on cooldown
                isDashing = true;
                //apply the dash force in the direction we are facing
                rb.AddForce(transform.forward * dashForce, ForceMode.Impulse);
                dashWoosh.Play();
                StartCoroutine(Cooldown());
            }


            // RBMovement is disabled while dashing so its per-frame velocity write does not cancel
            // the dash impulse.
            if(isDashing)
            {
                rbM.enabled = false;
                // Scaling by deltaTime eases the FOV toward the target a little each frame instead
                // of snapping to it.
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, dashFOV, lerpTime * Time.deltaTime);
            }
            else
            {
                rbM.enabled = true;
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, rbM.defFOV, lerpTime * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// The full lockout is stopDashing plus cooldownTimer seconds, e.g. 0.3 + 2 = 2.3; cooldownTime
    /// is not read here.
    /// </summary>
    IEnumerator Cooldown()
    {
        yield return new WaitForSecondsRealtime(stopDashing);
        isDashing = false;
        yield return new WaitForSecondsRealtime(cooldownTimer);
        canDash = true;
    }
}
