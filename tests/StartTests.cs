/*
 * Starts the game through its loader scenes and checks the splash sequence, the boot loader, the
 * Managers object that outlives a game over, and the Fader's timing. Each test waits set times and
 * checks what is shown or gone at each point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheLoaderFillsItsSliderFadesAndUnloadsLeavingTheGame()
    {
        Load(Scenes.k_LoaderScene);
        Slider slider = Find("LoaderCanvas/Splash/Slider").GetComponent<Slider>();
        CanvasGroup canvas = Find("LoaderCanvas").GetComponent<CanvasGroup>();
        CanvasGroup splash = Find("LoaderCanvas/Splash").GetComponent<CanvasGroup>();
        Image logo = Find("LoaderCanvas/Splash/Logo/SplashImage").GetComponent<Image>();

        Wait(2.0f);
        // By 2 s the slider is full, the logo has faded out and the splash is fading.
        Assert.Equal(1.0f, slider.value);
        Assert.True(splash.alpha < 1.0f);
        Assert.Equal(0, logo.color.a);

        Wait(1.0f);
        Assert.Null(GameObject.Find("LoaderCanvas/Splash/Logo"));
        Assert.True(canvas.alpha < 1.0f);

        Wait(1.0f);
        // By 4 s the whole loader canvas is gone, leaving the game scene with its ball and a score
        // of 0.
        Assert.Null(GameObject.Find("LoaderCanvas"));
        Assert.NotNull(Object.FindObjectOfType<BallPlayer>());
        Assert.Equal("0", Find("Canvas/Score/ScoreText").GetComponent<Text>().text);
    }

    [Fact]
    public void GameLoaderLoadsTheGameSceneSingly()
    {
        Slider slider = null;
        UnityPlayer.RegisterScene("Boot", () =>
        {
            GameLoader loader = new GameObject("Boot").AddComponent<GameLoader>();
            slider = loader.Slider = new GameObject("Slider").AddComponent<Slider>();
        });
        Load("Boot");
        Wait(0.2f);

        // 0.2 s after the boot scene loads, its slider reads 0.9 and the boot object is gone, with
        // the game scene in its place.
        Assert.Equal(0.9f, slider.value);
        Assert.Null(GameObject.Find("Boot"));
        Assert.NotNull(Object.FindObjectOfType<BallPlayer>());
    }

    [Fact]
    public void OnlyTheFirstManagersObjectLivesOn()
    {
        StartGame();
        GameObject managers = Find(Constants.k_Managers);
        GameManager.Instance.GameOver();
        Wait(0.1f);

        // After GameOver the Managers object is still the first one, and only one DataManager and
        // one GameManager exist.
        Assert.Same(managers, GameObject.Find(Constants.k_Managers));
        Assert.Single(Object.FindObjectsOfType<DataManager>());
        Assert.Single(Object.FindObjectsOfType<GameManager>());
    }

    [Fact]
    public void FaderFadesItsTextInAndOutAndHidesOnASceneLoad()
    {
        StartGame();
        Assert.Null(GameObject.Find("Canvas/Fader"));
        // GameObject.Find misses the inactive Fader, so it is reached through the canvas with
        // FindObject.
        GameObject fader = Find("Canvas").FindObject("Fader");
        Text text = fader.GetComponent<Fader>().Text;

        fader.SetActive(true);
        Wait(1.0f);
        Assert.Equal(1, text.color.a, 2);
        Wait(1.05f);
        // It takes one second to fade in and about one more to fade out, after which it turns
        // itself off.
        Assert.False(fader.activeSelf);
        Assert.Equal(0, text.color.a);

        fader.SetActive(true);
        Wait(0.3f);
        SceneManager.LoadScene(Scenes.k_LoaderScene, LoadSceneMode.Additive);
        Wait(k_Frame);
        // A scene load hides the Fader partway through its fade.
        Assert.False(fader.activeSelf);
    }
}
