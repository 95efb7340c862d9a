/// <summary>
/// Game Center ids. GCSIds holds no leaderboard, so the score goes to none.
/// </summary>
public class GameCenterController : ISocialController
{
    public string GetAchievementId(int achievementId)
    {
        return GCController.GetGameCenterId(achievementId);
    }

    public string GetDefaultLeaderboardId()
    {
        return string.Empty;
    }
}
