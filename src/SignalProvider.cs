using System;

/// <summary>
/// Static events between the managers and the scene: input directions, score, high score, a new
/// high score and diamonds.
/// </summary>
public static class SignalProvider
{
    public static event Action<Enums.eDirection> OnInputReceived;
    public static event Action OnScoreUpdate;
    public static event Action OnHighScoreUpdate;
    public static event Action OnNewHighScore;
    public static event Action OnDiamondsUpdate;

    public static void RaiseInputReceived(Enums.eDirection i_Direction)
    {
        OnInputReceived?.Invoke(i_Direction);
    }

    public static void RaiseScoreUpdate()
    {
        OnScoreUpdate?.Invoke();
    }

    public static void RaiseHighScoreUpdate()
    {
        OnHighScoreUpdate?.Invoke();
    }

    public static void RaiseNewHighScore()
    {
        OnNewHighScore?.Invoke();
    }

    public static void RaiseDiamondsUpdate()
    {
        OnDiamondsUpdate?.Invoke();
    }
}
