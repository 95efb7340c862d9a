/// <summary>
/// Store ids, prices and confirm texts of the rewards. The ids are those the app stores and the
/// older version's saves know.
/// </summary>
public static class RewardsExtensions
{
    public static string GetStoreId(this Rewards reward)
    {
        switch (reward)
        {
            case Rewards.AdsTipGroup: return "tip.group.item";
            case Rewards.AdsTipElement: return "tip.element.item";
            case Rewards.AdsTipCombination: return "tip.combination.item";
            case Rewards.AdsBorderDuplicate: return "border.duplicatenew.rewarded_video";
            case Rewards.AdsBorderNoReaction: return "border.noreactionnew.rewarded_video";
            case Rewards.AdsBorderFinalElements: return "border.lastelementnew.rewarded_video";
            case Rewards.TipGroup15: return "tip.group.pack";
            case Rewards.TipElement20: return "tip.elements.pack";
            case Rewards.TipCombination10: return "tip.combination.pack";
            case Rewards.BorderDuplicate: return "border.duplicatenew";
            case Rewards.BorderNoReaction: return "border.noreactionnew";
            case Rewards.BorderFinalElements: return "border.lastelementnew";
            case Rewards.UkUnlock: return "nation.uk.unlock";
            case Rewards.UsaUnlock: return "nation.usa.unlock";
            case Rewards.FranceUnlock: return "nation.france.unlock";
            case Rewards.GermanyUnlock: return "nation.germany.unlock";
            case Rewards.WrongactsAdsDisable: return "wrongacts.interstitial.disable";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// The store's price text, or a placeholder while the store has none.
    /// </summary>
    public static string GetCost(this Rewards reward)
    {
        return Game.IapManager.GetLocalizedPrice(reward.GetStoreId()) ?? "XXX₽";
    }

    /// <summary>
    /// Key of the question the purchase dialog asks: watch an ad, or buy.
    /// </summary>
    public static string GetConfirm(this Rewards reward)
    {
        switch (reward)
        {
            case Rewards.AdsTipGroup:
            case Rewards.AdsTipElement:
            case Rewards.AdsTipCombination:
            case Rewards.AdsBorderDuplicate:
            case Rewards.AdsBorderNoReaction:
            case Rewards.AdsBorderFinalElements:
                return "@dialog.confirm.ads";
            default:
                return "@dialog.confirm.buy";
        }
    }
}
