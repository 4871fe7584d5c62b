// Stand-in for Unity (UnityEngine.Social and UnityEngine.SocialPlatforms): Unity's own local social
// platform, which signs the local user in at once and prints what it reports and shows.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> i_Callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long i_Score, string i_Board, Action<bool> i_Callback);
        void ReportProgress(string i_AchievementID, double i_Progress, Action<bool> i_Callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class Local : ISocialPlatform
    {
        private readonly Impl.LocalUser m_LocalUser = new Impl.LocalUser();

        public ILocalUser localUser
        {
            get { return m_LocalUser; }
        }

        /// <summary>
        /// Unlike Unity's Local platform, which records a reported score or progress on its own
        /// local boards and achievements, this stub keeps nothing: it only prints the value and
        /// calls back with whether the local user is signed in.
        /// </summary>
        public void ReportScore(long i_Score, string i_Board, Action<bool> i_Callback)
        {
            Console.WriteLine($"Social: score {i_Score} reported to {i_Board}");
            i_Callback?.Invoke(m_LocalUser.authenticated);
        }

        public void ReportProgress(string i_AchievementID, double i_Progress, Action<bool> i_Callback)
        {
            Console.WriteLine($"Social: achievement {i_AchievementID} at {i_Progress}%");
            i_Callback?.Invoke(m_LocalUser.authenticated);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Social: achievements shown");
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Social: leaderboard shown");
        }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public string userName { get; } = "Local User";
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> i_Callback)
        {
            authenticated = true;
            i_Callback?.Invoke(true);
        }

        public void SetAuthenticated(bool i_Value)
        {
            authenticated = i_Value;
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>The iOS platform; nothing calls it here.</summary>
    public class GameCenterPlatform
    {
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Unity's assertions; nothing calls them here.</summary>
    public static class Assert
    {
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long i_Score, string i_Board, Action<bool> i_Callback)
        {
            Active.ReportScore(i_Score, i_Board, i_Callback);
        }

        public static void ReportProgress(string i_AchievementID, double i_Progress, Action<bool> i_Callback)
        {
            Active.ReportProgress(i_AchievementID, i_Progress, i_Callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}
