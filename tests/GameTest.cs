using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from nothing: no objects, fresh PlayerPrefs in a temporary folder, a fixed seed.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const float k_Frame = 1.0f / 60.0f;
    private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    private StringWriter m_Log;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", m_Folder);
        newPlayer();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    /// <summary>A new player run: no objects, and the game's statics as they load.</summary>
    private static void newPlayer()
    {
        UnityPlayer.Reset();
        typeof(DontDestroyOnLoad).GetField("s_Created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    public void Dispose()
    {
        UnityPlayer.Reset();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        if (Directory.Exists(m_Folder))
        {
            Directory.Delete(m_Folder, true);
        }
    }

    /// <summary>Loads a scene as the player does and runs the frame that builds it.</summary>
    protected static void Load(string i_Scene)
    {
        SceneManager.LoadScene(i_Scene);
        UnityPlayer.Frame(k_Frame);
    }

    protected static void StartGame()
    {
        Load(Constants.k_MainScene);
        UnityPlayer.Frame(k_Frame);
    }

    /// <summary>Starts as the player does: the Loader scene brings in the Game scene.</summary>
    protected static void StartFromLoader()
    {
        Load(Scenes.k_LoaderScene);
        Wait(3.0f);
    }

    /// <summary>A player quitting, then starting again with what it saved.</summary>
    protected static void Restart()
    {
        UnityPlayer.Quit();
        newPlayer();
        StartGame();
    }

    protected static void Wait(float i_Seconds)
    {
        for (int i = 0; i < Math.Round(i_Seconds / k_Frame); i++)
        {
            UnityPlayer.Frame(k_Frame);
        }
    }

    protected static void Tap(float i_X = 540, float i_Y = 900)
    {
        Swipe(i_X, i_Y, i_X, i_Y);
    }

    protected static void Swipe(float i_X1, float i_Y1, float i_X2, float i_Y2)
    {
        UnityPlayer.SetMouseButton(new Vector2(i_X1, i_Y1), true);
        UnityPlayer.Frame(k_Frame);
        UnityPlayer.SetMouseButton(new Vector2(i_X2, i_Y2), false);
        UnityPlayer.Frame(k_Frame);
    }

    protected static void Key(KeyCode i_Key)
    {
        UnityPlayer.PressKey(i_Key);
        UnityPlayer.Frame(k_Frame);
    }

    protected static GameObject Find(string i_Path)
    {
        GameObject found = GameObject.Find(i_Path);
        Assert.NotNull(found);
        return found;
    }

    protected static void Click(string i_Path)
    {
        UnityEngine.UI.Button button = Find(i_Path).GetComponent<UnityEngine.UI.Button>();
        Assert.True(button.isActiveAndEnabled, i_Path);
        button.onClick.Invoke();
        UnityPlayer.Frame(k_Frame);
    }

    /// <summary>Starts keeping what the game prints; Log returns it.</summary>
    protected void CaptureLog()
    {
        m_Log = new StringWriter();
        Console.SetOut(m_Log);
    }

    protected string Log
    {
        get { return m_Log.ToString(); }
    }

    protected static GameData Data
    {
        get { return DataManager.Instance.GameData; }
    }
}
