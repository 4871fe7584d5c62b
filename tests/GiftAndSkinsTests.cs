/*
 * Checks the timed diamond gift and the skin shop in a started game. Gift tests set Data.GiftTime
 * directly to place the timer anywhere. They then run frames so the Gift component updates its
 * text, fill and glow. Skin tests click skins by path under the scroll container. They read the
 * result from Data, from the "GameData" string saved in PlayerPrefs, and from which skin objects
 * on the ball are active. Granted diamonds come from a random draw, so they are checked by range
 * under the fixed seed GameTest sets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GiftAndSkinsTests : GameTest
{
    private const string k_Skins = "Canvas/SkinsManager/SkinsSelection/Panel/Scroll/SkinsContainer/";
    private const string k_Boxes = "Managers/MessageBoxCanvas/";

    [Fact]
    public void TheGiftCountsDownThenGrantsDiamondsAndRestartsTheTimer()
    {
        StartGame();
        Gift gift = Find("Canvas/Gift").GetComponent<Gift>();
        // 12 minutes 30.5 seconds remain. Wait(k_Frame) runs one frame, so the text shows whole
        // seconds only ("12:30"), and the fill is about 1 - 12.5/30 ≈ 0.583 of the 30-minute
        // period used below.
        Data.GiftTime = DateTime.Now.AddMinutes(12).AddSeconds(30.5);
        Wait(k_Frame);
        Assert.Equal("12:30", gift.Text.text);
        Assert.Equal(0.583f, gift.Progress.fillAmount, 2);

        // A time already past: the text empties, the fill is full and the glow fully opaque.
        Data.GiftTime = DateTime.Now.AddSeconds(-1);
        Wait(1.1f);
        Assert.Equal(string.Empty, gift.Text.text);
        Assert.Equal(1, gift.Progress.fillAmount);
        Assert.Equal(1, gift.GiftGlow.color.a, 2);

        CaptureLog();
        Click("Canvas/Gift/GiftButton");
        // The player starts from fresh data, so the whole balance is the grant, expected between
        // 10 and 49 and shown as "+amount" and saved at once.
        int granted = Data.Diamonds;
        Assert.InRange(granted, 10, 49);
        Assert.Equal("+" + granted, gift.DiamondGiftAmountText.text);
        Assert.Contains("\"Diamonds\":" + granted + ",", PlayerPrefs.GetString("GameData"));
        // The next gift is 30 minutes ahead, with 0.1 minute of slack for the time the test itself
        // takes.
        Assert.InRange((Data.GiftTime - DateTime.Now).TotalMinutes, 29.9, 30);
        Assert.Contains("gift scheduled in 30.25 minutes", Log);
        Wait(1.1f);
        Assert.False(gift.GiftGlow.gameObject.activeSelf);
    }

    [Fact]
    public void BeforeItIsReadyTheGiftOffersAVideoOrLogsANoFill()
    {
        StartGame();
        CaptureLog();
        Click("Canvas/Gift/GiftButton");
        Assert.Equal("Watch a video to get your gift now?", Find(k_Boxes + "GiftMessageBox/Text").GetComponent<Text>().text);
        // The video counts as watched, so Yes grants diamonds and restarts the 30-minute timer
        // just as a ready gift does.
        Click(k_Boxes + "GiftMessageBox/Yes");
        int diamonds = Data.Diamonds;
        Assert.InRange(diamonds, 10, 49);
        Assert.Contains("GrantGiftNow_Finished", Log);
        Assert.InRange((Data.GiftTime - DateTime.Now).TotalMinutes, 29.9, 30);
        Wait(0.5f);
        // GameObject.Find is expected to miss inactive objects, so null here means the gift box
        // was closed.
        Assert.Null(GameObject.Find(k_Boxes + "GiftMessageBox"));

        // With no video loaded, the gift button logs a no-fill, grants nothing and opens no box.
        AdsManager.Instance.Video.SetLoaded(false);
        Click("Canvas/Gift/GiftButton");
        Assert.Contains("GA: Gift / GrantGiftNow_Start / No-Fill", Log);
        Assert.Equal(diamonds, Data.Diamonds);
        Assert.Null(GameObject.Find(k_Boxes + "GiftMessageBox"));
    }

    [Fact]
    public void ASkinIsBoughtSelectedShownAndSelectedAgainAfterASceneLoad()
    {
        StartGame();
        SkinsManager skins = SkinsManager.Instance;
        // A skin name that matches no skin; the purchase below must replace it with Ruby.
        Data.SelectedSkin = "Gone";
        Click("Canvas/SkinSelect/Default");
        Assert.True(skins.SkinsSelection.activeSelf);
        // The scroll sits at 0 for Default and moves to 0.25 when the panel is opened from Ruby's
        // select button.
        Assert.Equal(0, skins.SkinSelectionScrollRect.horizontalNormalizedPosition);
        Wait(1);
        // With no diamonds the first click leaves Ruby locked. After adding 60, the next click
        // buys and selects it for 50, leaving 60 - 50 = 10.
        Click(k_Skins + "Ruby");
        Assert.True(Data.SkinsDic["Ruby"].IsLocked);
        GameManager.Instance.UpdateDiamonds(60);
        Click(k_Skins + "Ruby");
        Assert.Equal(10, Data.Diamonds);
        Assert.Equal("Ruby", Data.SelectedSkin);
        Assert.Contains("\"SelectedSkin\":\"Ruby\"", PlayerPrefs.GetString("GameData"));
        Assert.False(Data.SkinsDic["Ruby"].IsLocked);
        // The select button is renamed for the chosen skin, and the ball shows the Ruby model
        // instead of Default.
        Assert.Null(GameObject.Find("Canvas/SkinSelect/Default"));
        BallPlayer ball = Object.FindObjectOfType<BallPlayer>();
        Assert.True(ball.GetSkin("Ruby").activeSelf);
        Assert.False(ball.GetSkin("Default").activeSelf);

        Click("Canvas/SkinsManager/SkinsSelection/Panel/Back");
        Wait(1.1f);
        Assert.False(skins.SkinsSelection.activeSelf);
        Click("Canvas/SkinSelect/Ruby");
        Assert.Equal(0.25f, skins.SkinSelectionScrollRect.horizontalNormalizedPosition);

        // After GameOver and 0.1 s, the button and ball are looked up afresh and still show Ruby.
        GameManager.Instance.GameOver();
        Wait(0.1f);
        Assert.NotNull(GameObject.Find("Canvas/SkinSelect/Ruby"));
        Assert.Null(GameObject.Find("Canvas/SkinSelect/Default"));
        ball = Object.FindObjectOfType<BallPlayer>();
        Assert.True(ball.GetSkin("Ruby").activeSelf);
        Assert.False(ball.GetSkin("Star").activeSelf);
    }

    [Fact]
    public void AVideoSkinCountsDownPerVideoAndASocialSkinUnlocksByItsLink()
    {
        StartGame();
        Click("Canvas/SkinSelect/Default");
        Wait(1);
        GameObject star = Find(k_Skins + "Star");
        Text videos = Find(k_Skins + "Star/DiamondsAndVideo/Videos/VideosText").GetComponent<Text>();
        GameObject selection = star.FindObject("Selection");
        Assert.Equal("3", videos.text);
        Assert.False(selection.activeSelf);

        // With the diamond price at 0, each click spends a video instead: the count goes 3, 2,
        // then two more clicks unlock the skin. The skin is shown as selectable but not yet
        // chosen.
        SkinsManager.Instance.SkinsDic["Star"].SkinData.Diamonds = 0;
        Click(k_Skins + "Star");
        Assert.Equal("2", videos.text);
        Assert.Equal("Reward Complete\nVideos left: 2", Find(k_Boxes + "InfoMessageBox/Text").GetComponent<Text>().text);
        Assert.Contains("\"Videos\":2", PlayerPrefs.GetString("GameData"));
        Click(k_Skins + "Star");
        Click(k_Skins + "Star");
        Assert.Equal("Reward Complete\nSkin Unlocked", Find(k_Boxes + "InfoMessageBox/Text").GetComponent<Text>().text);
        Assert.False(Data.SkinsDic["Star"].IsLocked);
        Assert.Null(GameObject.Find(k_Skins + "Star/DiamondsAndVideo"));
        Assert.True(selection.activeSelf);
        Assert.Equal("Default", Data.SelectedSkin);

        // Once the skin is unlocked, a click selects it and moves the "Selected" marker off
        // Default.
        Click(k_Skins + "Star");
        Assert.Equal("Star", Data.SelectedSkin);
        Assert.True(selection.FindObject("Selected").activeSelf);
        Assert.False(Find(k_Skins + "Default").FindObject("Selected").activeSelf);

        CaptureLog();
        // A social skin opens its link and unlocks without costing diamonds, so the balance stays
        // 0.
        Click(k_Skins + "Instagram");
        Assert.Contains("OpenURL https://www.instagram.com/", Log);
        Assert.False(Data.SkinsDic["Instagram"].IsLocked);
        Assert.Equal(0, Data.Diamonds);
    }

    [Fact]
    public void TheUnlockSkinDialogCountsVideosThenSelectsTheSkin()
    {
        StartGame();
        Skin star = SkinsManager.Instance.SkinsDic["Star"];
        // The dialog starts with Star's three videos, its sprite and the given text.
        MessageBoxFactory.Instance.ShowUnlockSkinMessageBox("Unlock Star?", star);
        UnlockSkinUpdater updater = MessageBoxFactory.Instance.SkinUnlockMessageBox.GetComponent<UnlockSkinUpdater>();
        Assert.Equal("3", updater.VideosLeftText.text);
        Assert.True(updater.VideoContainer.activeSelf);
        Assert.Same(star.Image.sprite, updater.SkinImage.sprite);
        Assert.Equal("Unlock Star?", updater.MessageBox.Text.text);

        Click(k_Boxes + "SkinUnlockMessageBox/Yes");
        Assert.Equal("2", updater.VideosLeftText.text);
        // Leaving one video makes the next Yes unlock the skin. The video counter then hides and
        // the text becomes "Select Skin"; the skin is selected only on a third Yes.
        star.SkinData.Videos = 1;
        Click(k_Boxes + "SkinUnlockMessageBox/Yes");
        Assert.False(Data.SkinsDic["Star"].IsLocked);
        Assert.False(updater.VideoContainer.activeSelf);
        Assert.Equal("Select Skin", updater.MessageBox.Text.text);
        Assert.Equal("Default", Data.SelectedSkin);

        Click(k_Boxes + "SkinUnlockMessageBox/Yes");
        Assert.Equal("Star", Data.SelectedSkin);
        Wait(0.5f);
        Assert.False(updater.gameObject.activeSelf);
    }

    [Fact]
    public void GetSkinFindsASkinByNameSkippingEmptySlots()
    {
        StartGame();
        BallPlayer ball = Object.FindObjectOfType<BallPlayer>();
        // Slot 1 holds Ruby. Clearing slot 0 checks that an empty slot is skipped, and an unknown
        // name gives null.
        GameObject ruby = ball.Skins[1];
        ball.Skins[0] = null;
        Assert.Same(ruby, ball.GetSkin("Ruby"));
        Assert.Null(ball.GetSkin("Gold"));
    }
}
