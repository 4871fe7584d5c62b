/*
 * Runs the splash screen while the Game scene loads additively, then fades out and unloads the
 * Loader scene. The load fills the slider up to ProgressStep; once loading finishes, Update fills
 * the rest over Duration, fades the splash group, then the whole canvas, and finally unloads this
 * scene and disables itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class SplashLoader : MonoBehaviour
{
    private const string k_SceneLoaderName = "Loader";
    private const string k_SceneGameName = "Game";

    public AudioListener CurrentAudioListener;
    public CanvasGroup CanvasGroup;
    public CanvasGroup CanvasGroupSplash;
    public Slider Slider;

    public float Duration = 1.5f;
    public float ProgressStep = 0.6f;

    public Ease Ease = Ease.OutQuad;

    private float m_ElapsedTime;
    private AsyncOperation m_AsyncOperation;

	IEnumerator Start () {

        m_AsyncOperation = SceneManager.LoadSceneAsync(k_SceneGameName, LoadSceneMode.Additive);

        while (!m_AsyncOperation.isDone)
        {
            // Disabling this scene's listener as the load nears completion leaves the Game scene's
            // listener as the one in use.
            if (m_AsyncOperation.progress == 0.9f)
                CurrentAudioListener.enabled = false;

            yield return null;
        }        
        CurrentAudioListener.enabled = false;
	}

    void Update()
    {
        if (!m_AsyncOperation.isDone)
            Slider.value = m_AsyncOperation.progress / (0.9f / ProgressStep);

        if (m_AsyncOperation.isDone)
        {
            m_ElapsedTime +=  Time.deltaTime;
            // Adds (1 - ProgressStep) / Duration per second, so with 0.6 and 1.5 the last 0.4
            // fills in 1.5 seconds.
            Slider.value += Mathf.Clamp01((1 - ProgressStep) * (1 / Duration) * Time.deltaTime);

            if (Slider.value >= 1)
            {
                CanvasGroupSplash.alpha -= (1 / Duration) * Time.deltaTime;
                              
                if (CanvasGroupSplash.alpha <= 0.2f)
                {
                    // The outer group fades at twice the splash rate, once the splash alpha drops
                    // to 0.2.
                    CanvasGroup.alpha -= (1 / (Duration * 0.5f)) * Time.deltaTime;

                    if (CanvasGroup.alpha <= 0)
                    {
                        SceneManager.UnloadSceneAsync(k_SceneLoaderName);
                        enabled = false;
                    }
                }
                
            }
        }
    }
}
