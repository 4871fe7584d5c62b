/*
 * Detects one press-and-release swipe from the first touch or the left mouse button and reports it
 * to OnSwipeDetected subscribers. The swipe comes out as one of four diagonal directions, or None
 * when it is too short. Awake precomputes squared dots per centimetre from Screen.dpi, and Update
 * polls DetectSwipe every frame. A press records the start position and sets m_IsSwipeEnded to
 * false; the release records the end position, and DetectSwipe then measures, classifies and fires
 * once. Presses that start in the top tenth of the viewport are not reported.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwipeManager : Singleton<SwipeManager>
{
    /// <summary>
    /// This is in square centimetres, because the distance is squared pixels divided by squared
    /// dots per cm; 0.05 is about 0.22 cm of travel.
    /// </summary>
    public float MinimumSwipeDistance = 0.05f;

    public delegate void OnSwipeDetectedHandler(Swipe swipeDirection);
    private OnSwipeDetectedHandler _OnSwipeDetected;
    public event OnSwipeDetectedHandler OnSwipeDetected
    {
        add
        {
            _OnSwipeDetected += value;
        }
        remove
        {
            _OnSwipeDetected -= value;
        }
    }

    private Vector2 m_FirstPressPos;

    private Vector2 m_SecondPressPos;

    private Swipe m_SwipeDirection;

    private Vector2 m_SwipeDirectionVector;

    private float m_SwipeDistance;

    private bool m_IsSwipeEnded;

    private float m_DPCMSqr;

    private const float k_DefaultDPI = 72.0F;
    private const float k_DPCMFactor = 2.54f;

    public override void Awake()
    {
        base.Awake();
        // Screen.dpi is 0 when unknown. With the 72 fallback there are 72 / 2.54 ≈ 28.35 dots per
        // cm, which squares to about 803.5.
        var DPI = Screen.dpi == 0 ? k_DefaultDPI : Screen.dpi;
        m_DPCMSqr = DPI / k_DPCMFactor;
        m_DPCMSqr *= m_DPCMSqr;
    }

    private void Update()
    {
        DetectSwipe();
    }

    public void DetectSwipe()
    {
        // Touch is checked first, and the mouse is not polled in a frame where a touch ended.
        if (GetTouchInput() || GetMouseInput())
        {
            // The flag makes each press fire at most once.
            if (!m_IsSwipeEnded)
            {
                var swipeDelta = (m_SecondPressPos - m_FirstPressPos);
                m_SwipeDirectionVector = swipeDelta.normalized;
                // For example, a 100-pixel drag at 72 dpi gives 10000 / 803.5 ≈ 12.4, well above
                // the threshold.
                m_SwipeDistance = swipeDelta.sqrMagnitude / m_DPCMSqr;
                m_SwipeDirection = GetSwipeDirByTouch(swipeDelta);
                m_IsSwipeEnded = true;
                
                //Touching on settings button region should not count as swipe detection
                if(GameManager.Instance.Camera.ScreenToViewportPoint(m_FirstPressPos).y > 0.9f)
                    return;
                
                // Short drags still notify subscribers, but with Swipe.None.
                if (m_SwipeDistance < MinimumSwipeDistance)
                {
                    if(_OnSwipeDetected != null)
                        _OnSwipeDetected.Invoke(Swipe.None);
                }
                else
                {
                    if(_OnSwipeDetected != null)
                        _OnSwipeDetected.Invoke(m_SwipeDirection);
                }
            }
            else
            {
                m_SwipeDirection = Swipe.None;
            }
        }
        else
        {
            // With no fresh release this frame, the direction resets to None.
            m_SwipeDirection = Swipe.None;
        }
    }

    /// <summary>
    /// A delta that is exactly zero on either axis, meaning purely horizontal or vertical, gives
    /// None.
    /// </summary>
    public Swipe GetSwipeDirByTouch(Vector2 currentSwipe)
    {
        if (currentSwipe.x > 0 && currentSwipe.y > 0)
        {
            return Swipe.UpRight;
        }

        if (currentSwipe.x > 0 && currentSwipe.y < 0)
        {
            return Swipe.DownRight;
        }

        if (currentSwipe.x < 0 && currentSwipe.y > 0)
        {
            return Swipe.UpLeft;
        }

        if (currentSwipe.x < 0 && currentSwipe.y < 0)
        {
            return Swipe.DownLeft;
        }

        return Swipe.None;
    }

    /// <summary>
    /// Only the first touch is read; the Moved and Stationary phases return false, and so does
    /// Began.
    /// </summary>
    public bool GetTouchInput()
    {
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_FirstPressPos = touch.position;
                m_IsSwipeEnded = false;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                m_SecondPressPos = touch.position;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// If the button goes down and up in the same frame, only the press is handled because of the
    /// else-if.
    /// </summary>
    public bool GetMouseInput()
    {
        //MouseInput
        if (Input.GetMouseButtonDown(0))
        {
            m_FirstPressPos = Input.mousePosition;
            m_IsSwipeEnded = false;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            m_SecondPressPos = Input.mousePosition;
            return true;
        }

        return false;
    }
}
