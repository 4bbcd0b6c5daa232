// Stand-in for the sign-in service behind Unity's Social API (Google Play Games on the phone): a
// local player who signs in on a later frame. Achievement progress and scores reported are kept
// and printed; the show-UI calls print what is kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            /// <summary>
            /// A fixed name here, even before sign-in; the platform gives the signed-in account's
            /// name.
            /// </summary>
            public string userName { get { return "Player"; } }
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                Engine.Later(() =>
                {
                    authenticated = true;
                    Debug.Write("[Sign-in] " + userName + " signed in");
                    callback(true);
                });
            }
        }

        static readonly ILocalUser player = new LocalUser();
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static ILocalUser localUser { get { return player; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Debug.Write("[Sign-in] achievement " + achievementID + ": " + progress + "%");
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Debug.Write("[Sign-in] score " + score + " on " + board);
            callback(true);
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            List<IUserProfile> found = new List<IUserProfile>();
            // IDs are matched against the fixed name here, so only "Player" finds a profile; the
            // platform looks IDs up among its users.
            foreach (string id in userIDs)
                if (id == player.userName) found.Add(player);
            callback(found.ToArray());
        }

        public static void ShowAchievementsUI()
        {
            Debug.Write("[Sign-in] achievements shown: " + achievements.Count);
            foreach (KeyValuePair<string, double> a in achievements) Debug.Write("  " + a.Key + " " + a.Value + "%");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Write("[Sign-in] leaderboards shown: " + scores.Count);
            foreach (KeyValuePair<string, long> s in scores) Debug.Write("  " + s.Key + " " + s.Value);
        }
    }
}
