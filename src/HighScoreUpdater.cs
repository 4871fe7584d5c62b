/*
 * Shows the saved high score in a Text, taking a child Text if none is assigned, and refreshes it
 * on each OnHighScoreUpdate signal while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreUpdater : MonoBehaviour
{
    // Variables
    public Text HighScore;

    // MonoBehaviour methods
    private void Awake()
    {
        if (HighScore == null)
        {
            HighScore = GetComponentInChildren<Text>();
        }
    }

    private void OnEnable()
    {
        SignalProvider.OnHighScoreUpdate += updateHighScore;
        // The handler is removed in OnDisable, so this immediate refresh covers changes made while
        // the object was disabled.
        updateHighScore();
    }

    private void OnDisable()
    {
        SignalProvider.OnHighScoreUpdate -= updateHighScore;
    }

    // Methods    
    private void updateHighScore()
    {
        if (HighScore != null)
        {
            HighScore.text = Singleton<DataManager>.Instance.GameData.HighScore.ToString();
        }
        else
        {
            Debug.LogError("HighScoreUpdater: HighScore Text is null");
        }
    }
}
