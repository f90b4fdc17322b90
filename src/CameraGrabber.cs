using UnityEngine;

//A simple script in charge of dragging the camera along.
public class CameraGrabber : MonoBehaviour
{
    public GameObject camLocation;          //reference the empty gameobject in the player
    

    void Start()
    {

    }

    void Update()
    {
        // Only position is copied each frame, so this object's rotation is left to other scripts.
        transform.position = camLocation.transform.position;        //have this gameobject follow the assigned game object every update.
    }
}
