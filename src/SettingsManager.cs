/*
 * Slides a settings panel in and out along X. Start records the panel's placed position as the
 * on-screen target and moves it to x = −200. ToggleSetting alternates between tweening to that
 * target and back to −200, and every scene load slides it out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SettingsManager : MonoBehaviour
{
    public GameObject Settings;
    public float ShowDuration = 0.5f;
    public float HideDuration = 0.75f;

    private Vector3 m_TargetPosition;
    private bool m_IsOn;
    private float m_ScreenOffsetX = -200;
    
    private void Start()
    {
        m_TargetPosition = Settings.transform.position;
        Settings.transform.SetX(m_ScreenOffsetX);
        m_IsOn = false;
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += SceneManager_SceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneManager_SceneLoaded;
    }

    public void ToggleSetting()
    {
        Singleton<SoundManager>.Instance.PlayUIClickSound();
        if (!m_IsOn) 
        {
            TurnOn();
        } 
        else
        {
            TurnOff();
        }
    }

    private void SceneManager_SceneLoaded(Scene i_Scene, LoadSceneMode i_LoadSceneMode)
    {
        TurnOff();
    }

    private void TurnOn()
    {
        m_IsOn = true;
        // DOKill stops any running slide, so a quick second toggle starts from the current x
        // instead of competing with the old tween.
        Settings.transform.DOKill();
        // SetUpdate(true) runs the slide on unscaled time, so it moves even at a timeScale of 0.
        // The impression is logged only when the slide finishes, not when a toggle kills it first.
        Settings.transform.DOMoveX(m_TargetPosition.x, ShowDuration).SetEase(Ease.OutQuad).SetUpdate(true).OnComplete(() => Singleton<GameManager>.Instance.LogEvent("Impression", "Settings", "None", 0));
    }

    private void TurnOff()
    {
        m_IsOn = false;
        Settings.transform.DOKill();
        Settings.transform.DOMoveX(m_ScreenOffsetX, HideDuration).SetEase(Ease.OutQuad).SetUpdate(true);
    }
}
