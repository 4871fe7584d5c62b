/*
 * Mirrors the current score into a Text, taking a child Text if none is assigned. On the first
 * OnNewHighScore signal after a scene load it plays the high-score sound and activates the
 * NewHighScore object. The m_IsNewHighScoreAnnounced flag blocks repeat announcements until
 * sceneLoaded resets it. All three handlers are attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUpdater : MonoBehaviour
{
    // Variables
    public Text Score;
    public GameObject NewHighScore;
    private bool m_IsNewHighScoreAnnounced;

    // MonoBehaviour Methods
    private void Awake()
    {
        if (Score == null)
        {
            Score = GetComponentInChildren<Text>();
        }
    }

    private void OnEnable()
    {
        SignalProvider.OnScoreUpdate += updateScore;
        SignalProvider.OnNewHighScore += onNewHighScore;
        // sceneLoaded is a static event, so it keeps calling this handler until OnDisable removes
        // it.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneManager_SceneLoaded;
        updateScore();
    }

    private void OnDisable()
    {
        SignalProvider.OnScoreUpdate -= updateScore;
        SignalProvider.OnNewHighScore -= onNewHighScore;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= SceneManager_SceneLoaded;
    }


    // Methods
    private void updateScore()
    {
        if (Score != null)
        {
            Score.text = Singleton<DataManager>.Instance.GameData.Score.ToString();
        }
        else
        {
            Debug.LogError("ScoreUpdater: Score Text is null");
        }
    }

    private void onNewHighScore()
    {
        // If NewHighScore is unassigned nothing happens and the flag stays false.
        if (NewHighScore != null && !m_IsNewHighScoreAnnounced)
        {
            Singleton<SoundManager>.Instance.PlayHighScoreSound();
            NewHighScore.SetActive(true);
            m_IsNewHighScoreAnnounced = true;
        }
    }

    private void SceneManager_SceneLoaded(UnityEngine.SceneManagement.Scene i_Scene, UnityEngine.SceneManagement.LoadSceneMode i_LoadSceneMode)
    {
        // The reset allows one new announcement per loaded scene.
        m_IsNewHighScoreAnnounced = false;
    }
}
