using UnityEngine;

public class cameraFollow : MonoBehaviour
{
    // declare reference variables
    public Transform playerTransform; // Assign the player GameObject in the inspector
    public Vector3 offset; // Offset between the camera and player

    // Update is called once per frame
    void Update(){
        // The offset is in the player's local axes, so (0,2,-5) stays 2 up and 5 behind as the
        // player turns.
        Vector3 cameraPosition = playerTransform.position + playerTransform.TransformDirection (offset);
        transform.position = cameraPosition;
        transform.LookAt (playerTransform);
    }
}
