/// <summary>
/// Actions for social networks: login state, sharing, score reporting, achievement unlocks and
/// showing achievements or the leaderboard.
/// </summary>
public class SocialActions
{
    /// <summary>
    /// Carries whether a network is logged in, while Login and Logout only name the network.
    /// </summary>
    public struct LoggedIn : IAction
    {
        public SocialNetwork Network;
        public bool IsLoggedIn;
    }
    public struct Login : IAction
    {
        public SocialNetwork Network;
    }
    public struct Logout : IAction
    {
        public SocialNetwork Network;
    }

    public struct Share : IAction
    {
        public string Link;
        public string Picture;
        public string Caption;
        public string Describe;
        public ShareTypes Kind;
        public SocialNetwork Network;
    }
    public struct ReportScore : IAction
    {
        public  System.Int64 score;
    }
    /// <summary>
    /// Served by AchievementReducer after an achievement is saved and announced.
    /// </summary>
    public struct UnlockAchievement : IAction
    {
        public Achievement Achievement;
    }
    public struct ShowAchievements : IAction
    {
    }
    public struct ShowLeaderboard : IAction
    {
    }
}
