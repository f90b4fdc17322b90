using UnityEngine;

public class PlayerLook : MonoBehaviour           //simple player camera controls
{
    public Transform playerCam;                     //reference the main camera
    public Transform lookDir;                       //reference an invisible gameobject in the camera that determines rotation
    public Vector2 sens;                            //for sensitivity

    Vector2 xyRotation;                             //convert input into vector2

    void Start()
    {
        //make the cursor stay in the center of the screen, and disable the mouse cursor
        Cursor.lockState = CursorLockMode.Locked;       
        Cursor.visible = false;        
    }

    void Update()
    {
        //for scene setup and debugging
        Debug.DrawLine(playerCam.localPosition, lookDir.localPosition, Color.green, 0.2f);

        //player input of the user
        Vector2 input = new Vector2
        {
            x = Input.GetAxis("Mouse X"),
            y = Input.GetAxis("Mouse Y")
        };
        
        //change the input accordingly to whatever the sensitivity vector is. Basically allows sensitivity of mouse.
        xyRotation.x -= input.y * sens.y;
        // Mouse Y is subtracted so moving the mouse up pitches the camera up.
        xyRotation.y += input.x * sens.x;

        //for limiting how far up and down you can look
        xyRotation.x = Mathf.Clamp(xyRotation.x, -90f, 90f);

        //rotate bot the player and camera to look at the direction
        transform.eulerAngles = new Vector3(0, xyRotation.y, 0);
        // Yaw turns this body and pitch turns only the camera locally, so the body's forward
        // direction stays level.
        playerCam.localEulerAngles = new Vector3(xyRotation.x, 0, 0);
    }
}
