using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheLoaderFillsItsSliderFadesAndUnloadsLeavingTheGame()
    {
        Load(Scenes.k_LoaderScene);
        Slider slider = Find("LoaderCanvas/Splash/Slider").GetComponent<Slider>();
        CanvasGroup splash = Find("LoaderCanvas/Splash").GetComponent<CanvasGroup>();

        Wait(2.5f);
        Assert.Equal(1.0f, slider.value);
        Assert.True(splash.alpha < 1.0f);

        Wait(2.0f);
        Assert.Null(GameObject.Find("LoaderCanvas"));
        Assert.NotNull(Object.FindObjectOfType<BallPlayer>());
        Assert.Equal("0", Find("Canvas/Score/ScoreText").GetComponent<Text>().text);
    }
}
