using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the level: the camera, analytics, score and diamonds, and game over.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public Camera Camera;
    public GoogleAnalyticsV4 GA;

    public override void Awake()
    {
        base.Awake();

        if (Camera == null)
        {
            Camera = Camera.main;
        }

        if (GA == null)
        {
            GA = GameObject.Find(Constants.k_GAv4).GetComponent<GoogleAnalyticsV4>();
        }

        // Each run starts at score 0.
        Singleton<DataManager>.Instance.GameData.Score = 0;
    }

    public void LogEvent(string i_Category, string i_Action, string i_Label, long i_Value = 0)
    {
        GA.LogEvent(i_Category, i_Action, i_Label, i_Value);
    }

    /// <summary>
    /// Adds one for a landed hop; passing the high score raises it and announces a new high score.
    /// </summary>
    public void UpdateScore()
    {
        GameData gameData = Singleton<DataManager>.Instance.GameData;
        gameData.Score++;
        SignalProvider.RaiseScoreUpdate();

        if (gameData.Score > gameData.HighScore)
        {
            gameData.HighScore = gameData.Score;
            SignalProvider.RaiseHighScoreUpdate();
            SignalProvider.RaiseNewHighScore();
        }
    }

    public void UpdateDiamonds(int i_Diamonds, bool i_Save = false)
    {
        Singleton<DataManager>.Instance.GameData.Diamonds += i_Diamonds;

        if (i_Save)
        {
            Singleton<DataManager>.Instance.Save();
        }

        SignalProvider.RaiseDiamondsUpdate();
    }

    /// <summary>
    /// Counts the attempt, saves and starts a new run by reloading the Game scene.
    /// </summary>
    public void GameOver()
    {
        GameData gameData = Singleton<DataManager>.Instance.GameData;
        gameData.TotalAttemts++;
        gameData.TotalSessionAttempts++;
        Singleton<DataManager>.Instance.Save();

        SceneManager.LoadScene(Constants.k_MainScene);
    }

    public void QuitApplication()
    {
        Application.Quit();
    }
}
