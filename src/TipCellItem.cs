/// <summary>
/// One row of the hints panel: the hint, its balance, and the rewards that top it up.
/// </summary>
public class TipCellItem
{
    public Hints Hint;
    public Rewards AdsReward;
    public Rewards BuyReward;
    public string Title;
    public string Brief;
    public string Icon;
    public bool Ads;
    public bool Buy;
    public int Badge;
}
