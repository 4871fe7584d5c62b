/*
 * Clicks the settings, pause and social buttons and checks what they do. The effects read are
 * SoundManager's two audio sources, Time.timeScale, the input signal, the settings panel's
 * position and SocialManager's sign-in state, partly through logged lines. The muted helper
 * requires both sources to match, so music and effects are checked together.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SoundSettingsSocialTests : GameTest
{
    private static bool muted(bool i_Music, bool i_Sound)
    {
        return SoundManager.Instance.MusicSource.mute == i_Music && SoundManager.Instance.SoundSource.mute == i_Sound;
    }

    [Fact]
    public void MusicPlaysAndTheToggleMutesItAndTheEffectsAcrossARestart()
    {
        CaptureLog();
        StartGame();
        Assert.Contains("Play MainMusic", Log);
        Click("Canvas/Settings/Music");
        // One toggle mutes both music and effects.
        Assert.True(muted(true, true));
        Restart();
        // The mute state survives a restart and sets the button's sprite on load.
        Assert.True(muted(true, true));
        Assert.Equal("MusicOff", Find("Canvas/Settings/Music").GetComponent<Image>().sprite.name);
        Click("Canvas/Settings/Music");
        Assert.True(muted(false, false));
        Assert.Equal("MusicOn", Find("Canvas/Settings/Music").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void PauseStopsTimeInputAndSoundAndGivesThemBackAsTheyWere()
    {
        StartGame();
        int inputs = 0;
        Action<Enums.eDirection> count = i_Direction => inputs++;
        SignalProvider.OnInputReceived += count;
        // The handler is on a static event, so finally removes it even when an assert throws.
        try
        {
            Click("Canvas/Pause");
            Assert.Equal(0, Time.timeScale);
            Assert.True(muted(true, true));
            Tap();
            // Taps while paused are not passed on.
            Assert.Equal(0, inputs);
            Click("Canvas/PausePanel/Resume");
            Assert.Equal(1, Time.timeScale);
            Assert.True(muted(false, false));
            Tap();
            Assert.Equal(1, inputs);

            Click("Canvas/Settings/Music");
            Click("Canvas/Pause");
            Click("Canvas/PausePanel/Resume");
            // Resume restores the mute state chosen before pausing rather than unmuting.
            Assert.True(muted(true, true));
        }
        finally
        {
            SignalProvider.OnInputReceived -= count;
        }
    }

    [Fact]
    public void TheSettingsPanelSlidesInAndOutAndClosesOnASceneLoad()
    {
        StartGame();
        Transform settings = Find("Canvas/Settings").transform;
        float shown = Find("Canvas").transform.position.x;
        // When hidden, the panel sits at x = -200; when shown, it lines up with the canvas,
        // compared to two decimals.
        Assert.Equal(-200, settings.position.x);
        CaptureLog();
        Click("Canvas/SettingsButton");
        Wait(0.6f);
        Assert.Equal(shown, settings.position.x, 2);
        Assert.Contains("GA: Impression / Settings", Log);
        Click("Canvas/SettingsButton");
        Wait(0.8f);
        Assert.Equal(-200, settings.position.x, 2);

        Click("Canvas/SettingsButton");
        Wait(0.6f);
        UnityPlayer.RegisterScene("Empty", () => { });
        // Loading a scene, here an empty one added on top, closes an open panel.
        SceneManager.LoadScene("Empty", LoadSceneMode.Additive);
        Wait(0.8f);
        Assert.Equal(-200, settings.position.x, 2);
    }

    [Fact]
    public void TheUserSignsInAtStartAndTheSignInButtonSignsOutAndIn()
    {
        CaptureLog();
        StartGame();
        SocialManager social = SocialManager.Instance;
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("GA: Social / Local User / Authenticated", Log);
        Assert.True(social.ImageSignedIn.activeSelf);
        Assert.False(social.ImageSignedOut.activeSelf);
        Click("Canvas/Settings/SignIn");
        Assert.False(Social.localUser.authenticated);
        Assert.True(social.ImageSignedOut.activeSelf);
        // Each click flips the sign-in state and shows a message box saying which way it went.
        Assert.Equal("Signed Out\n Successfully", MessageBoxFactory.Instance.InfoMessageBox.Text.text);
        Click("Canvas/Settings/SignIn");
        Assert.True(Social.localUser.authenticated);
        Assert.True(social.ImageSignedIn.activeSelf);
        Assert.Equal("Logged In\n Successfully", MessageBoxFactory.Instance.InfoMessageBox.Text.text);
    }

    [Fact]
    public void AchievementsAndScoresReachThePlatformWhenSignedInElseASignInIsAsked()
    {
        StartGame();
        SocialManager social = SocialManager.Instance;
        CaptureLog();
        social.AchievementUnlock("a1", "First");
        social.LeaderboardReportScore(7, "board");
        Click("Canvas/Settings/Achievements");
        Click("Canvas/Settings/Leaderboard");
        Assert.Contains("Social: achievement a1 at 100%", Log);
        Assert.Contains("Achievement First unlocked: True", Log);
        Assert.Contains("Social: score 7 reported to board", Log);
        Assert.Contains("Social: achievements shown", Log);
        Assert.Contains("Social: leaderboard shown", Log);

        foreach (string button in new[] { "Achievements", "Leaderboard" })
        {
            social.SignOut();
            CaptureLog();
            social.LeaderboardReportScore(8, "board");
            Click("Canvas/Settings/" + button);
            // While signed out, neither the score report nor the button reaches the platform; the
            // click signs the user in instead.
            Assert.DoesNotContain("Social:", Log);
            Assert.True(Social.localUser.authenticated);
            Assert.True(social.ImageSignedIn.activeSelf);
        }
    }

    [Fact]
    public void APendingSocialUnlockIsClearedWhenTheGameRegainsFocus()
    {
        StartGame();
        // The pending flag is private, so it is read by reflection.
        FieldInfo pending = typeof(SocialManager).GetField("m_UnlockSocialOnFocus", BindingFlags.NonPublic | BindingFlags.Instance);
        SocialManager.Instance.UnlockSocial();
        UnityPlayer.SetFocus(false);
        Assert.True((bool)pending.GetValue(SocialManager.Instance));
        UnityPlayer.SetFocus(true);
        // Losing focus keeps the flag set, and regaining focus clears it.
        Assert.False((bool)pending.GetValue(SocialManager.Instance));
    }
}
