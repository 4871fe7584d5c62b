using UnityEngine;

/// <summary>
/// Moves the camera after the player each frame, keeping the offset it had at start.
/// </summary>
public class CompleteCameraController : MonoBehaviour
{

    public GameObject player;    //Public variable to store a reference to the player game object


    private Vector3 offset;         //Private variable to store the offset distance between the player and camera

    // Use this for initialization
    void Start()
    {
        offset = transform.position - player.transform.position;

    }

    // LateUpdate is called after Update each frame
    void LateUpdate()
    {
        int lerp = 15;


         // Eases from where the camera is toward the player plus the offset, 15 times deltaTime of
         // the way each frame (0.25 at 60 fps).
         float newX = Mathf.Lerp(transform.position.x, player.transform.position.x + offset.x, lerp * Time.deltaTime);
         float newY = Mathf.Lerp(transform.position.y, player.transform.position.y + offset.y, lerp * Time.deltaTime);
         float newZ = Mathf.Lerp(transform.position.z, player.transform.position.z + offset.z, lerp * Time.deltaTime);
         transform.position = new Vector3(newX,newY, newZ);
    }
}
