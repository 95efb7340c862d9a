/// <summary>
/// Dialog kinds with explicit values 100 to 110, used as NavigationActions.Present targets.
/// </summary>
public enum DialogTypes
{
    PurchaseNation = 100,
    Purchase = 101,
    ConfirmMessage = 102,
    AchievementDetail = 103,
    ElementDetail = 104,
    AlertMessage = 105,
    OpenNation = 106,
    Settings = 107,
    Share = 108,
    Hints = 109,
    Accounts = 110
}
