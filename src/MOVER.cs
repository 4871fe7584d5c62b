/*
 * Moves this object in a straight line at constant speed from startMarker toward a point one unit
 * in -x from endMarker. Start records the start time and the distance, and Update turns elapsed
 * time times speed into a fraction of that distance.
 */
using UnityEngine;

public class MOVER : MonoBehaviour
{
    public Transform startMarker;
    public Transform endMarker;

    public float speed = 1.0F;
    private float startTime;
    private float journeyLength;

    private int x
    {
        get
        {
            Debug.LogError("in x");
            return 2;
        }
    }
    void Start()
    {

        Debug.LogError("before x");
        if (x == 2)
        {
            Debug.LogError("x==2");
        }
        startTime = Time.time;
        journeyLength = Vector3.Distance(startMarker.position, endMarker.position - Vector3.right);
    }

    void Update()
    {
        float distCovered = (Time.time - startTime) * speed;
        // For example, journeyLength 10 and speed 1 give 0.5 after five seconds; Vector3.Lerp
        // clamps fractions above 1, so the object stays at the target.
        float fracJourney = distCovered / journeyLength;
        transform.position = Vector3.Lerp(startMarker.position, endMarker.position - Vector3.right, fracJourney);
    }
}
