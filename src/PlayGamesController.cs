using System.Linq;

/// <summary>
/// Google Play Games ids. GPGSIds names each achievement as GCSIds does, so the Game Center id of an achievement
/// number leads to the GCSIds member, and its name to the GPGSIds one.
/// </summary>
public class PlayGamesController : ISocialController
{
    public string GetAchievementId(int achievementId)
    {
        var gameCenterId = GCController.GetGameCenterId(achievementId);
        var member = typeof(GCSIds).GetFields().FirstOrDefault(f => (string)f.GetValue(null) == gameCenterId);
        return member == null ? string.Empty : (string)typeof(GPGSIds).GetField(member.Name).GetValue(null);
    }

    public string GetDefaultLeaderboardId()
    {
        return GPGSIds.leaderboard_opened_elements;
    }
}
