// Stand-in for UnityEngine.Social (Unity social API: Game Center / Play Games): no sign-in or leaderboard service here; a request for the platform's screens is printed.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        /// <summary>Host view: the last platform screen asked for ("achievements" or "leaderboard").</summary>
        public static string shownUI { get; private set; }

        public static void ShowAchievementsUI() => Show("achievements");

        public static void ShowLeaderboardUI() => Show("leaderboard");

        static void Show(string screen)
        {
            shownUI = screen;
            Console.Out.WriteLine("Social: " + screen);
        }

        // A score can only be posted by a signed-in player; the callback says whether it was.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            callback?.Invoke(localUser.authenticated);
        }

        // Achievement progress, like a score, can only be posted by a signed-in player.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback?.Invoke(localUser.authenticated);
        }
    }
}
