using UnityEngine;

/// <summary>
/// Turns swipes into input signals: a tap jumps, a swipe to the left moves Down and a swipe to the
/// right moves Up, unless input is turned off.
/// </summary>
public class InputManager : Singleton<InputManager>
{
    private bool m_IsInputEnabled = true;

    private void OnEnable()
    {
        Singleton<SwipeManager>.Instance.OnSwipeDetected += onSwipeDetected;
    }

    private void OnDisable()
    {
        Singleton<SwipeManager>.Instance.OnSwipeDetected -= onSwipeDetected;
    }

    public void SetInputEnable(bool i_IsEnabled, string i_Requester)
    {
        m_IsInputEnabled = i_IsEnabled;
        Debug.Log(string.Format("Input {0} by {1}", i_IsEnabled ? "enabled" : "disabled", i_Requester));
    }

    private void onSwipeDetected(Swipe i_Swipe)
    {
        if (!m_IsInputEnabled)
        {
            return;
        }

        switch (i_Swipe)
        {
            case Swipe.None:
                SignalProvider.RaiseInputReceived(Enums.eDirection.Jump);
                break;

            case Swipe.UpLeft:
            case Swipe.DownLeft:
                SignalProvider.RaiseInputReceived(Enums.eDirection.Down);
                break;

            case Swipe.UpRight:
            case Swipe.DownRight:
                SignalProvider.RaiseInputReceived(Enums.eDirection.Up);
                break;
        }
    }
}
