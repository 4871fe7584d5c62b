/*
 * Pooled spike that slides along local z, from MoveLeft behind its start position to MoveRight
 * ahead of it. PingPong with length 1 makes each leg take one second, and because it reads
 * Time.time, all spikes share one phase.
 */
using UnityEngine;

public class MovingSpike : Spawn
{
    public static string sr_SpawnName = "MovingSpike";

    public float Duration = 1.0f;
    public float MoveLeft = 1.0f;
    public float MoveRight = 1.0f;

    private Vector3 m_OrginalPosition;

    private Vector3 m_PointA;
    private Vector3 m_PointB;


    public MovingSpike()
    {
        SpawnName = sr_SpawnName;
    }

    protected void Start()
    {
        m_PointA = transform.localPosition - new Vector3(0.0f, 0.0f, MoveLeft);
        m_PointB = transform.localPosition + new Vector3(0.0f, 0.0f, MoveRight);
        m_OrginalPosition = transform.localPosition;
    }

    void Update()
    {
        transform.localPosition = Vector3.Lerp(m_PointA, m_PointB, Mathf.PingPong(Time.time, 1.0f));
    }
}
