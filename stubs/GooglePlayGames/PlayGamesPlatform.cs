// Stand-in for the Google Play Games plugin (not served by any registry): a local player signs in,
// reported scores and achievements are kept in memory and the Show..UI calls print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }
        /// <summary>Best score by leaderboard.</summary>
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        /// <summary>Progress in percent by achievement.</summary>
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public ILocalUser localUser { get; } = new LocalPlayer();

        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated) scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            callback(localUser.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated) achievements[achievementID] = progress;
            callback(localUser.authenticated);
        }

        /// <summary>
        /// Logs the stored progress instead of opening the Play Games achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("achievements: " + achievements.Count);
            foreach (var a in achievements) Debug.Log("  " + a.Key + " " + a.Value + "%");
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in scores.Keys) ShowLeaderboardUI(board);
            if (scores.Count == 0) Debug.Log("leaderboards: no score");
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("leaderboard " + board + ": " + (scores.TryGetValue(board, out var s) ? s.ToString() : "no score"));
        }

        class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; private set; }

            /// <summary>
            /// Sign-in succeeds at once with no account prompt, unlike the real plugin, where it
            /// can fail or be cancelled.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}
