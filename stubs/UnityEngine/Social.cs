// Stand-in for UnityEngine.Social (Game Center / Play Games): the local user signs in at once. The reports of a
// signed-in user are kept and printed (a report before sign-in fails); the platform's UIs print what is kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in succeeds every time and the callback runs inside this call, where a real
                // platform answers later and can refuse.
                authenticated = true;
                Console.WriteLine("Social: signed in");
                callback(true);
            }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Report(achievements, achievementID, progress, Math.Max, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Report(scores, board, score, Math.Max, callback);
        }

        static void Report<T>(Dictionary<string, T> kept, string id, T value, Func<T, T, T> best, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                T old;
                kept[id] = kept.TryGetValue(id, out old) ? best(old, value) : value;
                Console.WriteLine("Social: report " + id + " " + value);
            }
            callback(localUser.authenticated);
        }

        public static void ShowAchievementsUI() { Show("achievements", achievements); }

        public static void ShowLeaderboardUI() { Show("leaderboard", scores); }

        static void Show<T>(string ui, Dictionary<string, T> kept)
        {
            Console.WriteLine("Social: " + ui + " UI");
            foreach (var item in kept) Console.WriteLine("  " + item.Key + " " + item.Value);
        }
    }
}
