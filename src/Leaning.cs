using UnityEngine;

public class Leaning : MonoBehaviour
{
    //Transform of the camera
    public Transform leanPivot;

    //How far tilted/leaned the player is
    float currentLean;
    //Is it to lean right or left
    float targetLean;

    //Angle of what it will lean to
    public float leanAngle;

    //Smoothing as well as storage that the system uses
    public float leanSmoothing;
    float leanVel;

    float noLeaning;

    //reference for when dashing, where the player no longer has hand movement.
    public Dash dash;

    public RB_Jumping rbJ;

    void Update()
    {
        // This runs every frame so currentLean keeps easing toward targetLean even with no key
        // held.
        CalculateLeaning();

        //player input
        if(Input.GetKey(KeyCode.Q))
        {
            Leanleft();
        }

        else if(Input.GetKey(KeyCode.E))
        {
            LeanRight();
        }
        else
            StopLean();
    }

    void Leanleft()
    {
        if(rbJ.isGrounded == true)
        {
            targetLean = leanAngle;
        }
    }

    void LeanRight()
    {
        if (rbJ.isGrounded == true)
        {
            targetLean = -leanAngle;
        }
    }

    void StopLean()
    {
        if (rbJ.isGrounded || dash.isDashing)
        {
            targetLean = noLeaning;
        }
    }

    void CalculateLeaning()
    {
        //Smoothly transition betweeen lean angles
        currentLean = Mathf.SmoothDamp(currentLean, targetLean, ref leanVel, leanSmoothing);

        //Update the player leaning
        leanPivot.localRotation = Quaternion.Euler(new Vector3(0,0,currentLean));
    }
}
