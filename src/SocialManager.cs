using UnityEngine;

/// <summary>
/// The platform's social service through UnityEngine.Social: Game Center on iOS, Play Games elsewhere. Signs the
/// player in, reports unlocked achievements and the leaderboard score, and opens the platform's own screens.
/// </summary>
public class SocialManager
{
    private static SocialManager _main;

    public static SocialManager Main
    {
        get { return _main ?? (_main = new SocialManager()); }
    }

    /// <summary>
    /// Turns the game's achievement numbers and leaderboard into the ids registered on this platform.
    /// </summary>
    private readonly ISocialController _controller = Application.platform == RuntimePlatform.IPhonePlayer
        ? (ISocialController)new GameCenterController()
        : new PlayGamesController();

    public void Authenticate()
    {
        UnityEngine.Social.localUser.Authenticate(success => Debug.Log("Social sign-in: " + success));
    }

    public void UnlockAchievement(int achievementId)
    {
        UnityEngine.Social.ReportProgress(_controller.GetAchievementId(achievementId), 100.0,
            success => Debug.Log("Achievement " + achievementId + " reported: " + success));
    }

    public void ReportScore(long score)
    {
        UnityEngine.Social.ReportScore(score, _controller.GetDefaultLeaderboardId(),
            success => Debug.Log("Score " + score + " reported: " + success));
    }

    public void ShowAchievementsUI()
    {
        UnityEngine.Social.ShowAchievementsUI();
    }

    public void ShowLeaderboardUI()
    {
        UnityEngine.Social.ShowLeaderboardUI();
    }
}
