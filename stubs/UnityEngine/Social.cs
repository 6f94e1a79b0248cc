// Stand-in for UnityEngine.Social (Unity social API: Game Center / Play Games): no sign-in or leaderboard service here.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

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
