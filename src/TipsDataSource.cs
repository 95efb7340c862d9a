/// <summary>
/// Builds the three cells of the tips panel, one each for element, group and combination tips, and
/// pairs each hint with its ad-video reward and its paid reward. Buy is always true, and Badge is
/// the hint's current balance. Ads is true only when that balance is zero and the matching ad hint
/// is not in cooldown. For example, a balance of 2 gives Ads false and Badge 2, while a balance of
/// 0 with the ad cooldown over gives Ads true and Badge 0. All values are read from
/// Game.HintsContainer when GetData is called.
/// </summary>
public class TipsDataSource
{
    public static TipCellItem[] GetData ()
    {
        return new[] {
            new TipCellItem {
                Hint = Hints.TipElement,
                AdsReward = Rewards.AdsTipElement,
                BuyReward = Rewards.TipElement20,
                Title = "@Tips.Element.Caption",
                Brief = "@Tips.Element.Description",
                Icon = Documents.ImagesUrl ("Store/Items/shop_icon_element"),
                Ads = Game.HintsContainer.GetBalance (Hints.TipElement) == 0
                    && !Game.HintsContainer.IsInCooldown (Hints.AdsTipElement),
                Buy = true,
                Badge = Game.HintsContainer.GetBalance (Hints.TipElement),
            },
            new TipCellItem {
                Hint = Hints.TipGroup,
                AdsReward = Rewards.AdsTipGroup,
                BuyReward = Rewards.TipGroup15,
                Title = "@Tips.Groups.Caption",
                Brief = "@Tips.Groups.Description",
                Icon = Documents.ImagesUrl ("Store/Items/shop_icon_groups"),
                Ads = Game.HintsContainer.GetBalance (Hints.TipGroup) == 0
                    && !Game.HintsContainer.IsInCooldown (Hints.AdsTipGroup),
                Buy = true,
                Badge = Game.HintsContainer.GetBalance (Hints.TipGroup),
            },
            new TipCellItem {
                Hint = Hints.TipCombination,
                AdsReward = Rewards.AdsTipCombination,
                BuyReward = Rewards.TipCombination10,
                Title = "@Tips.Combination.Caption",
                Brief = "@Tips.Combination.Description",
                Icon = Documents.ImagesUrl ("Store/Items/shop_icon_combination"),
                Ads = Game.HintsContainer.GetBalance (Hints.TipCombination) == 0
                    && !Game.HintsContainer.IsInCooldown (Hints.AdsTipCombination),
                Buy = true,
                Badge = Game.HintsContainer.GetBalance (Hints.TipCombination),
            },
        };
    }
}
