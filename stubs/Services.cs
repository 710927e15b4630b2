// Stand-ins for the services that the game calls, written from its calls: the sign-in and
// achievements platform (UnityEngine.Social, GooglePlayGames), the store (UnityEngine.Purchasing)
// and rewarded ads (UnityEngine.Advertisements). None reaches a server: sign-in succeeds for the
// local player, the store answers unpaid, and the ad is watched to the end, unless a test says
// otherwise.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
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

namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        TOP,
        BOTTOM
    }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder RequestEmail()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Keeps the achievements and scores reported and prints them when their UI is asked for.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        /// <summary>
        /// A test may set this false to make sign-in fail.
        /// </summary>
        public static bool signInSucceeds = true;
        public static PlayGamesPlatform Instance { get; private set; }
        public Dictionary<string, double> achievements = new Dictionary<string, double>();
        public Dictionary<string, long> scores = new Dictionary<string, long>();
        bool signedIn;

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            Instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            signedIn = signInSucceeds;
            callback(signedIn);
        }

        public void SetGravityForPopups(Gravity gravity)
        {
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn)
                achievements[achievementID] = progress;
            callback(signedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn)
                scores[board] = score;
            callback(signedIn);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements.Keys)));
        }

        public void ShowLeaderboardUI()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, long> s in scores)
                lines.Add(s.Key + " " + s.Value);
            Console.WriteLine("Leaderboard: " + (lines.Count == 0 ? "no score" : string.Join(", ", lines)));
        }
    }
}

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    /// <summary>
    /// The store: it answers unpaid, so no purchase completes, unless a test's own call has set
    /// it paid.
    /// </summary>
    public static class PurchasingStore
    {
        static bool paid;

        public static void SetPaid(bool value)
        {
            paid = value;
        }

        public static void InitiatePurchase(string productId, Action<Product> onPurchaseComplete)
        {
            if (!paid)
            {
                Debug.Log("Purchase of " + productId + " failed: not paid.");
                return;
            }
            onPurchaseComplete(new Product { definition = new ProductDefinition { id = productId } });
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// The rewarded ad is always ready and reports Finished; a test may set another result.
    /// </summary>
    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback(result);
        }
    }
}
