using UnityEngine;

/// <summary>
/// Opens the social platform's achievements and leaderboard screens for the social panel's buttons.
/// </summary>
public static class SocialProvider
{
    public static void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public static void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
