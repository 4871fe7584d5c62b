/*
 * Drives simulated touches through the started game and records what the input code raises: the
 * Swipe values SwipeManager detects and the directions SignalProvider passes on. Gestures go in
 * one at a time, each ending before the next begins, and each test compares the whole recorded
 * sequence in order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
    /// <summary>A finger down and up, as a phone reports it.</summary>
    private static void touch(float i_X1, float i_Y1, float i_X2, float i_Y2)
    {
        // Began at one point and Ended at another, one frame apart, with no Moved phase between
        // them.
        UnityPlayer.SetTouch(new Vector2(i_X1, i_Y1), TouchPhase.Began);
        UnityPlayer.Frame(k_Frame);
        UnityPlayer.SetTouch(new Vector2(i_X2, i_Y2), TouchPhase.Ended);
        UnityPlayer.Frame(k_Frame);
    }

    [Fact]
    public void APressAndReleaseGiveATapOrTheirDiagonalButNotAtTheTop()
    {
        StartGame();
        List<Swipe> swipes = new List<Swipe>();
        SwipeManager.Instance.OnSwipeDetected += swipes.Add;

        Tap();
        Swipe(500, 900, 700, 1100);
        Swipe(500, 900, 700, 700);
        Swipe(500, 900, 300, 1100);
        Swipe(500, 900, 300, 700);
        Swipe(500, 1800, 300, 1600);
        touch(500, 900, 500, 900);
        touch(500, 900, 300, 700);

        // Eight gestures are made but seven values are expected, so one gesture raises no swipe at
        // all; from (500, 900) an end right and up gives UpRight, right and down gives DownRight,
        // and left-hand ends mirror these.
        Assert.Equal(new[] { global::Swipe.None, global::Swipe.UpRight, global::Swipe.DownRight, global::Swipe.UpLeft, global::Swipe.DownLeft, global::Swipe.None, global::Swipe.DownLeft }, swipes);
    }

    [Fact]
    public void SwipesBecomeDirectionsUnlessThePauseTakesInputAway()
    {
        StartGame();
        List<Enums.eDirection> directions = new List<Enums.eDirection>();
        SignalProvider.OnInputReceived += directions.Add;

        Tap();
        Swipe(500, 900, 300, 1100);
        Swipe(500, 900, 300, 700);
        Swipe(500, 900, 700, 1100);
        Swipe(500, 900, 700, 700);
        Click("Canvas/Pause");
        Tap();
        Click("Canvas/PausePanel/Resume");
        Tap();
        SignalProvider.OnInputReceived -= directions.Add;

        // Left-hand ends map to Down and right-hand ends to Up whichever way y moves, and the tap
        // made while paused adds nothing.
        Assert.Equal(new[] { Enums.eDirection.Jump, Enums.eDirection.Down, Enums.eDirection.Down, Enums.eDirection.Up, Enums.eDirection.Up, Enums.eDirection.Jump }, directions);
    }
}
