// Stand-ins for the outside services the game calls: the ad network's rewarded video, the analytics
// plug-in and the phone's notifications. None reaches a network or a device; each does its part
// here and prints what it does.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stand-in for the ad network's rewarded video: always loaded, and a shown video rewards at once
/// with the adapter's name. Only a test's own call to SetLoaded(false) makes it report no video.
/// </summary>
public class RewardedVideo
{
    public const string k_AdapterName = "StandInAdapter";

    private bool m_IsLoaded = true;

    public bool IsLoaded()
    {
        return m_IsLoaded;
    }

    public void SetLoaded(bool i_IsLoaded)
    {
        m_IsLoaded = i_IsLoaded;
    }

    public void ShowReward(Action<string> i_Reward, Action i_Failed = null)
    {
        if (!m_IsLoaded)
        {
            Console.WriteLine("RewardedVideo: no video loaded");
            i_Failed?.Invoke();
            return;
        }

        Console.WriteLine("RewardedVideo: shown");
        i_Reward?.Invoke(k_AdapterName);
    }
}

/// <summary>Stand-in for the analytics plug-in: LogEvent prints the event.</summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(string i_Category, string i_Action, string i_Label, long i_Value = 0)
    {
        Console.WriteLine($"GA: {i_Category} / {i_Action} / {i_Label} / {i_Value}");
    }
}

/// <summary>Stand-in for the phone's local notifications: keeps and prints what is scheduled.</summary>
public class NotificationStairz : MonoBehaviour
{
    private readonly List<DateTime> m_Scheduled = new List<DateTime>();

    public void ScheduleGiftNotification(double i_Minutes)
    {
        DateTime at = DateTime.Now.AddMinutes(i_Minutes);
        m_Scheduled.Add(at);
        Console.WriteLine($"Notification: gift scheduled in {i_Minutes} minutes");
    }

    /// <summary>Prints only when it drops something, since the gift calls it every frame once ready.</summary>
    public void CancelAll()
    {
        if (m_Scheduled.Count > 0)
        {
            Console.WriteLine($"Notification: {m_Scheduled.Count} cancelled");
            m_Scheduled.Clear();
        }
    }
}
