using UnityEngine;

public class RB_Sprinting : MonoBehaviour
{
    public Dash dash;
    public RBMovement rbM;

    void Update()
    {
        //keyboards, check if theyre pressing the keyboards, and their dash state
        if(Input.GetKey(KeyCode.LeftShift) & dash.isDashing == false && rbM.isCrouched == false)   //And whether or not the player isnt dashing
        {
            rbM.isSprinting = true;         //if the player is sprinting
        }
        else
            rbM.isSprinting = false;        //player isnt running and return back to the default velocity
       
        //Sprinting state
        if(rbM.isSprinting == true)
        {
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, rbM.sprintFOV, rbM.lerpTime * Time.deltaTime);
            // Sprint speed is set at once rather than eased, unlike the FOV.
            rbM.currentPlayerSpeed = rbM.sprintSpeed;
        }

        //while the player is not hasty, and are not crouched
        if(rbM.isSprinting == false && rbM.isCrouched == false)
        {
            //return them back to their 'old' state
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, rbM.defFOV, rbM.lerpTime * Time.deltaTime);
            rbM.currentPlayerSpeed = rbM.walkSpeed;
        }
    }
}
