/*
 * Start stores the ball's position, logs the paddle's bounds, draws a blue line for 50 seconds
 * along the paddle's top edge and builds a ray along that same edge. Each 2D collision logs the
 * other collider's name and every contact point.
 */
using UnityEngine;

public class temp : MonoBehaviour
{
    public LineRenderer LineA;

    public LineRenderer LineB;

    public GameObject Ball;

    public Vector3 BallPosition;

    public BoxCollider2D Paddle;

    Ray topPaddleLine;

    bool once;

    void Start()
    {
        BallPosition = Ball.transform.position;

        Debug.LogError(Paddle.bounds.min);
        Debug.LogError(Paddle.bounds.max);

        // This point is the top-left corner of the paddle bounds, placed at z 0.
        var point = new Vector3(Paddle.bounds.min.x, Paddle.bounds.max.y, 0);
        Debug.DrawLine(point, point + Vector3.right * 2, Color.blue, 50f);
        // The ray runs right along the drawn line, the paddle's top edge.
        topPaddleLine = new Ray(point, Vector3.right);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.LogError(coll.collider.name);
        // Logs every contact point of the collision, not just the first one.
        foreach (var item in coll.contacts)
        {
            Debug.LogError(item.point);
        }
    }
}
