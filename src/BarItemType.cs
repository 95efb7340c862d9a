/// <summary>
/// Kinds of navigation bar items, passed to BarItem.Create when building bars.
/// </summary>
public enum BarItemType
{
    Exit,
    Back,
    Next,
    Title,
    Rules,
    Book,
    Tips,
    Store,
    Segments,
    Achievements,
    GameCenter,
    Leaderboard
}
