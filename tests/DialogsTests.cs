/*
 * Drives MessageBoxFactory's dialogs in a started game and checks their text, their buttons, the
 * callbacks they run, what they log and how they close. Each test first calls StartGame. It then
 * opens dialogs through the factory or by clicking buttons found by path under the message-box
 * canvas. Before it checks that a box or the canvas is hidden, it waits half a second so the close
 * can finish. Log checks follow CaptureLog, so they match only what is printed after that call.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogsTests : GameTest
{
    /// <summary>
    /// Prefix that Click and Find join with a box and child name, e.g.
    /// "Managers/MessageBoxCanvas/InfoMessageBox/Yes".
    /// </summary>
    private const string k_Boxes = "Managers/MessageBoxCanvas/";

    private static MessageBoxFactory Factory
    {
        get { return MessageBoxFactory.Instance; }
    }

    /// <summary>
    /// Closes every open box, then lets the close finish: Wait(0.5f) runs Math.Round(0.5 / (1/60))
    /// = 30 frames.
    /// </summary>
    private static void closeAll()
    {
        Factory.CloseAll();
        Wait(0.5f);
    }

    [Fact]
    public void TheRateDialogTakesStarsAndTextLogsThemAndHidesTheCanvas()
    {
        StartGame();
        CaptureLog();
        Click("Canvas/Settings/Rate");
        Assert.True(Factory.Canvas.isActiveAndEnabled);
        Assert.Equal("Enjoying the game? Rate it!", Factory.RateMessageBox.Text.text);
        // Clicking the fourth star sets the rating to 4, so the line logged on Send carries
        // "Rating: 4" next to the typed "Nice".
        Click(k_Boxes + "RateMessageBox/Stars/Star4");
        Find(k_Boxes + "RateMessageBox/RatingText").GetComponent<InputField>().text = "Nice";
        Click(k_Boxes + "RateMessageBox/Send");
        Assert.Contains("GA: RateData / 0 / Text: Nice  Rating: 4 / 4", Log);
        Wait(0.5f);
        Assert.False(Factory.Canvas.gameObject.activeSelf);
        // Regex.Matches counts every occurrence in the captured log, so Single proves the
        // canvas-hidden line was printed exactly once, not once per closed part.
        Assert.Single(Regex.Matches(Log, "MessageBoxRateGame / False"));
    }

    [Fact]
    public void EachShowMethodOpensItsDialogWithItsTextButtonsAndCallbacks()
    {
        StartGame();
        MessageBox info = Factory.InfoMessageBox;
        int yes = 0, no = 0, closed = 0;
        // With only a yes callback the No button stays hidden. With only a no callback, as in the
        // next call, Yes is hidden instead.
        Factory.ShowYesNoMessageBox("Sure?", () => yes++);
        Assert.Equal("Sure?", info.Text.text);
        Assert.False(info.No.gameObject.activeSelf);
        Click(k_Boxes + "InfoMessageBox/Yes");
        Assert.Equal(1, yes);
        Wait(0.5f);
        Assert.False(info.gameObject.activeSelf);
        Factory.ShowYesNoMessageBox("Really?", null, () => no++);
        Assert.False(info.Yes.gameObject.activeSelf);
        Click(k_Boxes + "InfoMessageBox/No");
        Assert.Equal(1, no);
        Wait(0.5f);
        Assert.False(Factory.Canvas.gameObject.activeSelf);

        // These boxes open one after another without closing, and the info box is reused. Showing
        // plain info brings its Yes button back after the no-only dialog hid it.
        Factory.ShowInfoMessageBox("Hello");
        Assert.Equal("Hello", info.Text.text);
        Assert.True(info.Yes.gameObject.activeSelf);
        Factory.ShowMustCompleteLevelMessageBox(3);
        Assert.Equal("Must complete level 3", info.Text.text);
        // The gift box shows its own fixed question whatever text it is given.
        Factory.ShowGiftMessageBox("ignored");
        Assert.Equal("Watch a video to get your gift now?", Factory.GiftMessageBox.Text.text);
        Assert.True(Factory.GiftMessageBox.No.gameObject.activeSelf);
        Factory.ShowSubscribeMessageBox("News?");
        Assert.Equal("News?", Factory.SubscribeMessageBox.Text.text);
        Factory.ShowQuitMessageBox();
        Assert.Equal("Quit the game?", Factory.QuitMessageBox.Text.text);
        closeAll();

        // The arguments are (text, close callback, yes callback). Yes runs the yes callback (yes
        // goes from 1 to 2) and leaves the box open; only No closes it and runs the close
        // callback.
        Factory.ShowContinueMessageBox(null, () => closed++, () => yes++);
        Click(k_Boxes + "ContinueMessageBox/Yes");
        Wait(0.5f);
        Assert.Equal(2, yes);
        Assert.True(Factory.ContinueMessageBox.gameObject.activeSelf);
        Click(k_Boxes + "ContinueMessageBox/No");
        Wait(0.5f);
        Assert.Equal(1, closed);
        Assert.False(Factory.Canvas.gameObject.activeSelf);
    }

    [Fact]
    public void CloseHandlersRunOnceWhenTheLastDialogCloses()
    {
        StartGame();
        int closed = 0;
        // A close handler given with one box waits for the canvas to empty. Closing the info box
        // first leaves the count at 0. The handler then runs once, and closing a later box does
        // not run it again.
        Factory.ShowSubscribeMessageBox(null, () => closed++);
        Factory.ShowInfoMessageBox("Hi");
        Factory.Close(Factory.InfoMessageBox);
        Wait(0.5f);
        Assert.Equal(0, closed);
        Assert.True(Factory.Canvas.gameObject.activeSelf);
        Factory.Close(Factory.SubscribeMessageBox);
        Wait(0.5f);
        Assert.Equal(1, closed);
        Assert.False(Factory.Canvas.gameObject.activeSelf);
        Factory.ShowInfoMessageBox("Again");
        closeAll();
        Assert.Equal(1, closed);
    }

    [Fact]
    public void StarsAreClampedAndRateAndSubscribeStartEmptyAndLogWhatWasTyped()
    {
        StartGame();
        Factory.ShowRateMessageBox();
        StarsRate stars = Factory.RateMessageBox.GetComponent<StarsRate>();
        InputField rating = Factory.RateMessageBox.GetComponent<RateSendData>().RatingText;
        // SetRating clamps to 0..5: 9 gives 5 with every star tinted, -2 gives 0 with every star
        // white, and 2 tints only the first two.
        stars.SetRating(9);
        Assert.Equal(5, stars.Rating);
        Assert.All(stars.Stars, star => Assert.Equal(stars.NormalColor, star.colors.normalColor));
        stars.SetRating(-2);
        Assert.Equal(0, stars.Rating);
        Assert.All(stars.Stars, star => Assert.Equal(Color.white, star.colors.normalColor));
        stars.SetRating(2);
        Assert.Equal(new[] { true, true, false, false, false }, stars.Stars.Select(star => star.colors.normalColor == stars.NormalColor));
        rating.text = "Meh";
        closeAll();
        // Reopening resets the dialog to one star and an empty text, whatever was set before
        // closing.
        Factory.ShowRateMessageBox();
        Assert.Equal(1, stars.Rating);
        Assert.Equal(string.Empty, rating.text);
        closeAll();

        CaptureLog();
        // Closing the subscribe box logs the typed address. Reopening and closing it with the
        // field empty logs nothing more, which the single match confirms.
        Factory.ShowSubscribeMessageBox();
        Find(k_Boxes + "SubscribeMessageBox/EmailAddress").GetComponent<InputField>().text = "me@example.com";
        closeAll();
        Assert.Contains("GA: Subscribe / me@example.com / None", Log);
        Factory.ShowSubscribeMessageBox();
        closeAll();
        Assert.Single(Regex.Matches(Log, "GA: Subscribe /"));
    }

    [Fact]
    public void EscapeClosesDialogsThenSkinsThenThePromotionElseAsksToQuit()
    {
        // Each Escape undoes one layer, in order: open dialogs, then the skins panel, then the
        // cross promotion. Only when none is open does Escape show the quit box.
        StartGame();
        GameObject promotion = AdsManager.Instance.CrossPromotionAd;
        GameObject skins = SkinsManager.Instance.SkinsSelection;
        Factory.ShowInfoMessageBox("Hi");
        SkinsManager.Instance.Show();
        promotion.SetActive(true);
        Key(KeyCode.Escape);
        Wait(0.5f);
        Assert.False(Factory.Canvas.gameObject.activeSelf);
        Assert.True(skins.activeSelf);
        Key(KeyCode.Escape);
        // The skins panel needs about a second to hide, so this waits 1.1 s (66 frames) rather
        // than the half second used for dialogs.
        Wait(1.1f);
        Assert.False(skins.activeSelf);
        Assert.True(promotion.activeSelf);
        Key(KeyCode.Escape);
        Assert.False(promotion.activeSelf);
        Assert.False(Factory.QuitMessageBox.gameObject.activeSelf);
        Key(KeyCode.Escape);
        Assert.True(Factory.QuitMessageBox.gameObject.activeSelf);
        Click(k_Boxes + "QuitMessageBox/Yes");
        // Confirming the quit box makes the player quit.
        Assert.True(UnityPlayer.HasQuit);
    }
}
