/*
 * Scrolls this object along -z once Play is called and its delay has run out, and moves it back to
 * a randomized start when it leaves the camera view. Awake stores the start position and picks a
 * random speed. Update counts the delay down, checks the viewport position and then steps the
 * object forward.
 */
using UnityEngine;

public class ParticlesScroller : MonoBehaviour
{
    public TrailRenderer TrailRenderer;

    private Vector3 m_StartPosition;

    [Range(1f, 1.5f)]
    public float Speed = 1f;

    private Vector3 m_Direction = new Vector3(0, 0, -1f);

    public bool RandomXValue;

    public int RandomXMin = -12;

    public int RandomXMax = -18;

    private float m_DelayCounter;

    private bool m_IsEnabled;
    
    private void Awake()
    {
        m_IsEnabled = false;
        if (TrailRenderer == null)
        {
            TrailRenderer = GetComponent<TrailRenderer>();
        }
        
        m_StartPosition = transform.position;
        // This overwrites any Speed set in the inspector.
        Speed = Random.Range(1f, 1.5f);
    }

    public void Play(float i_Delay)
    {
        m_DelayCounter = i_Delay;
        m_IsEnabled = true;
    }

    void Update()
    {
        if (m_IsEnabled)
        {
            // The counter goes on dropping below zero after the delay ends, which has no effect
            // because only > 0 is tested.
            m_DelayCounter -= Time.deltaTime;
            if (m_DelayCounter > 0)
            {
                return;
            }
            
            var viewportPoint = GameManager.Instance.Camera.WorldToViewportPoint(transform.position);
            // A viewport coordinate below -0.2 means the object is past the left or bottom edge by
            // more than a fifth of the screen.
            if (viewportPoint.x < -0.2f || viewportPoint.y < -0.2f)
            {
                resetPosition();
            }

            transform.position += Speed * m_Direction.normalized * Time.deltaTime;
        }
    }

    void resetPosition()
    {
        int random = Random.Range(RandomXMin, RandomXMax);
        transform.position = m_StartPosition.Change(random);
        // Clearing the trail keeps a streak from being drawn across the jump back.
        TrailRenderer.Clear();
    }
}
