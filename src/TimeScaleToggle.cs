/*
 * While this object is enabled, game time is paused, input is disabled under this object's name
 * and all audio is muted. Disabling restores time and input, and unmutes only if audio was not
 * muted beforehand.
 */
using UnityEngine;

public class TimeScaleToggle : MonoBehaviour
{
    private bool m_ShouldUnMute;

    private void OnEnable()
    {
        // Captured before SetMute so that it reflects the state before the pause.
        m_ShouldUnMute = !SoundManager.Instance.IsMuted();
        Time.timeScale = 0;
        InputManager.Instance.SetInputEnable(false, name);
        SoundManager.Instance.SetMute(true);
    }

    private void OnDisable()
    {
        Time.timeScale = 1;
        InputManager.Instance.SetInputEnable(true, name);
        if (m_ShouldUnMute)
        {
            SoundManager.Instance.SetMute(false);
            m_ShouldUnMute = false;
        }
    }
}
