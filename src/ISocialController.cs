/// <summary>
/// Turns an integer achievement id into a string id and gives the default leaderboard id.
/// </summary>
public interface ISocialController
{
    string GetAchievementId(int achievementId);
    string GetDefaultLeaderboardId();
}
