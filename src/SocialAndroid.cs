/*
 * Drives Unity's Social API on its built-in Local platform: loading installs that platform,
 * authentication is read from the local user, and an unlock reports full progress and logs whether
 * it succeeded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

/// <summary>
/// The play service over Unity's Social API.
/// </summary>
public class SocialAndroid : ISocial
{
    public bool IsPlayServicesAvailable()
    {
        return Social.Active != null;
    }

    public void LoadSocialServices()
    {
        Social.Active = new Local();
    }

    public bool IsAuthenticated()
    {
        return Social.localUser.authenticated;
    }

    public void AchievementUnlock(string i_AchievementID, string i_AchievementName)
    {
        Social.ReportProgress(i_AchievementID, 100.0, success =>
        {
            Debug.Log(string.Format("Achievement {0} unlocked: {1}", i_AchievementName, success));
        });
    }

    /// <summary>
    /// The cast expects the Local platform's user, which LoadSocialServices sets up.
    /// </summary>
    public void SignOut()
    {
        ((LocalUser)Social.localUser).SetAuthenticated(false);
    }
}
