/*
 * Acts as a singleton front for sign-in, achievements and leaderboards, built on an ISocial
 * service created in Awake and on Unity's Social API. Start runs LoadSocialServices, which checks
 * that the services are available, loads them and signs in without a failure message. The UI entry
 * points check authentication first and fall back to Authenticate with a message box. Most public
 * methods catch exceptions, log them and send them as analytics events instead of letting them
 * propagate. The signed-in and signed-out images are kept in sync through SetImagesSignedInOut.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;

public class SocialManager : Singleton<SocialManager>
{
    public GameObject ImageSignedIn;

    public GameObject ImageSignedOut;

    /// <summary>
    /// Must be assigned in Awake before Start, or any other caller, uses it.
    /// </summary>
    private ISocial m_SocialServices;

    /// <summary>
    /// Set by UnlockSocial and cleared the next time the application gains focus.
    /// </summary>
    private bool m_UnlockSocialOnFocus;

    public override void Awake()
    {
        base.Awake();
        // This runs after base.Awake, so the base setup happens before the service exists.
        m_SocialServices = new SocialAndroid();
    }

    private void Start()
    {
        LoadSocialServices();
    }

    public void LoadSocialServices()
    {
        try
        {
            if (m_SocialServices.IsPlayServicesAvailable())
            {
                m_SocialServices.LoadSocialServices();

                // Passing false means a failed silent sign-in shows no message box.
                Authenticate(() =>
                {
                    Debug.LogError($"User is Authenticated: {Social.localUser.authenticated}");
                    GameManager.Instance.LogEvent("Social", Social.localUser.userName, "Authenticated", 0);
                }, false);
            }
            else
            {
                // When the services are unavailable, an info box is shown and an analytics event
                // is logged instead.
                MessageBoxFactory.Instance.ShowInfoMessageBox("PlayServices\n is not available");
                GameManager.Instance.LogEvent("Social", "PlayServicesNotAvailable", "None", 0);
            }
        }
        catch (Exception exception)
        {
            // Catching here keeps a failure from escaping Start.
            Debug.LogError($"Exception: SocialManager-Start: {exception.Message}");
            GameManager.Instance.GA.LogEvent("Exception", "SocialManager-Start",
                $"{exception.Message}-{exception.StackTrace}");
        }
    }

    public void Authenticate(Action i_Callback = null, bool i_ShowMsgBox = true)
    {
        try
        {
            if (m_SocialServices.IsPlayServicesAvailable())
            {
                // The callback runs asynchronously, and the images are updated for both success
                // and failure.
                Social.localUser.Authenticate(success =>
                {
                    Debug.LogError($"User Authentication Status: {success}");
                    SetImagesSignedInOut(success);
                    if (success)
                    {
                        // The caller's callback runs only on success.
                        i_Callback.InvokeSafe();
                    }
                    else
                    {
                        // On failure a message box appears only when the caller asked for one.
                        if (i_ShowMsgBox)
                            MessageBoxFactory.Instance.ShowInfoMessageBox("GooglePlayServices\n Login Failed");
                    }
                });
            }
            else
            {
                MessageBoxFactory.Instance.ShowInfoMessageBox("PlayServices\n is not available");
            }
        }
        catch (Exception exception)
        {
            Debug.LogError($"Exception: SocialManager-Authenticate: {exception.Message}");
            GameManager.Instance.GA.LogEvent("Exception", "SocialManager-Authenticate",
                $"{exception.Message}-{exception.StackTrace}");
        }
    }

    public void AchievementUnlock(string i_AchievementID, string i_AchievementName)
    {
        try
        {
            m_SocialServices.AchievementUnlock(i_AchievementID, i_AchievementName);
        }
        catch (Exception exception)
        {
            Debug.LogError($"Exception: SocialManager-AchievementUnlock: {exception.Message}");
            GameManager.Instance.GA.LogEvent("Exception", "SocialManager-AchievementUnlock",
                $"{exception.Message}-{exception.StackTrace}");
        }
    }

    public void LeaderboardReportScore(int i_UnlockedLevels, string i_LeaderboardID)
    {
        try
        {
            // When the user is not signed in, nothing is reported and no sign-in is attempted,
            // unlike the UI methods.
            if (m_SocialServices.IsAuthenticated())
            {
                // The callback logs the level count whatever the success value is.
                Social.ReportScore(i_UnlockedLevels, i_LeaderboardID, success =>
                {
                    Debug.LogError($"Social-Leaderboard, Levels: {i_UnlockedLevels}");
                });
            }
        }
        catch (Exception exception)
        {
            Debug.LogError($"Exception: SocialManager-LeaderboardReportScore: {exception.Message}");
            GameManager.Instance.GA.LogEvent("Exception", "SocialManager-LeaderboardReportScore",
                $"{exception.Message}-{exception.StackTrace}");
        }
    }

    public void ShowAchievementsUI()
    {
        if (m_SocialServices.IsAuthenticated())
        {
            GameManager.Instance.LogEvent("Impression", Social.localUser.userName, "AchievementsImpression", 0);
            Social.ShowAchievementsUI();
        }
        else
        {
            // An unauthenticated request only prompts sign-in; the UI does not open afterward, so
            // the user has to ask again.
            Authenticate(null, true);
        }
    }

    public void ShowLeaderboardUI()
    {
        if (m_SocialServices.IsAuthenticated())
        {
            GameManager.Instance.LogEvent("Impression", Social.localUser.userName, "LeaderboardImpression", 0);
            Social.ShowLeaderboardUI();
        }
        else
        {
            Authenticate(null, true);
        }
    }

    public void SignOut()
    {
        if (m_SocialServices.IsAuthenticated())
        {
            GameManager.Instance.LogEvent("Social", Social.localUser.userName, "SignedOut", 0);
            MessageBoxFactory.Instance.ShowInfoMessageBox("Signed Out\n Successfully");
            // The images switch to signed out before the service sign-out call.
            SetImagesSignedInOut(false);
            m_SocialServices.SignOut();
        }
    }

    public void ToggleLogin()
    {
        if (m_SocialServices.IsAuthenticated())
        {
            SignOut();
        }
        else
        {
            // The success message appears only after a successful sign-in; failure shows the
            // default message box.
            Authenticate(() =>
            {
                MessageBoxFactory.Instance.ShowInfoMessageBox("Logged In\n Successfully");
            });
        }
    }

    public void SetImagesSignedInOut(bool i_IsSignedIn)
    {
        // Null checks let either image be left unassigned.
        if (ImageSignedIn != null)
        {
            ImageSignedIn.SetActive(i_IsSignedIn);
        }

        if (ImageSignedOut != null)
        {
            ImageSignedOut.SetActive(!i_IsSignedIn);
        }
    }

    public void UnlockSocial()
    {
        m_UnlockSocialOnFocus = true;
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            if (m_UnlockSocialOnFocus)
            {
                // Regaining focus clears a pending flag and does nothing else.
                m_UnlockSocialOnFocus = false;
            }
        }
    }
}
