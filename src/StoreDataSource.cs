/*
 * Builds the store's catalogue as six titled groups of cells: paid tip packs, paid borders,
 * ad-video tips, ad-video borders, an interstitial-disable purchase and nation unlocks. Each cell
 * pairs a reward with a payment method and sets its button's label and active flag. Some cells
 * also get a disabled label and a cooldown end time. Button state is read from game, ad and
 * purchase state when GetData runs, so callers must call it again to see changes.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine.Purchasing;

public class StoreDataSource
{
    /// <summary>
    /// The method is static and keeps no state. Every call queries Game, AdsManager and the hint
    /// cooldowns afresh.
    /// </summary>
    public static StoreCellItemGroup[] GetData ()
    {
        // Paid tip packs use Store payment and take their label from the reward's GetCost text.
        // Their buttons are always active, with no cooldown or disabled text set.
        var tipsSection = new StoreCellItemGroup {
            Title = "@Category Tips",
            Items = new[] {
                new StoreCellItem {
                    // Button = { ... } is a nested object initializer. It sets members on the
                    // Button the StoreCellItem already holds instead of creating one, so if Button
                    // is a reference type, StoreCellItem must supply it non-null or this line
                    // throws.
                    Title = "@Elements tips pack",
                    Brief = "@pack.elements.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_element"),
                    Reward = Rewards.TipElement20,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.TipElement20.GetCost (),
                        IsActive = true,
                    },
                },
                new StoreCellItem {
                    Title = "@Group tips pack",
                    Brief = "@pack.groups.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_groups"),
                    Reward = Rewards.TipGroup15,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.TipGroup15.GetCost (),
                        IsActive = true,
                    },
                },
                new StoreCellItem {
                    Title = "@Combination tips pack",
                    Brief = "@pack.combinations.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_combination"),
                    Reward = Rewards.TipCombination10,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.TipCombination10.GetCost (),
                        IsActive = true,
                    },
                },
            },
        };
        // Paid borders are also always active, but DisabledTime comes from the cooldown of the
        // matching Hints value. For example, Rewards.BorderNoReaction uses Hints.BorderNoReaction.
        var borderSection = new StoreCellItemGroup {
            Title = "@Category Borders",
            Items = new[] {
                new StoreCellItem {
                    // Titles, briefs and labels are @-prefixed strings passed through unchanged;
                    // this class performs no lookup on them.
                    Title = "@Border No Reactions",
                    Brief = "@Enable Border No Reactions",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_noreaction"),
                    Reward = Rewards.BorderNoReaction,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.BorderNoReaction.GetCost (),
                        IsActive = true,
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.BorderNoReaction),
                    },
                },
                new StoreCellItem {
                    Title = "@Border Hide Duplicates",
                    Brief = "@Enable Border Hide Duplicates",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_duplicates"),
                    Reward = Rewards.BorderDuplicate,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.BorderDuplicate.GetCost (),
                        IsActive = true,
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.BorderDuplicate),
                    },
                },
                new StoreCellItem {
                    Title = "@Border Last Element",
                    Brief = "@Enable Border Last Element",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_lastelement"),
                    Reward = Rewards.BorderFinalElements,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.BorderFinalElements.GetCost (),
                        IsActive = true,
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.BorderFinalElements),
                    },
                },
            },
        };
        // Ad-video tips use the fixed @get label and are active only when AdsManager reports that
        // a video can be shown. DisabledText supplies the unavailable message for the inactive
        // case.
        var adsTipsSection = new StoreCellItemGroup {
            Title = "@Category rewarded video",
            Items = new[] {
                new StoreCellItem {
                    // The cooldown key is the ad-specific hint Hints.AdsTipElement, which matches
                    // the reward Rewards.AdsTipElement.
                    Title = "@ads.tip.element",
                    Brief = "@pack.elements.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_element"),
                    Reward = Rewards.AdsTipElement,
                    Payment = PaymentMethods.AdsVideo,
                    Button = {
                        NormalText = "@get",
                        IsActive = AdsManager.IsCanShowADSVideo (),
                        DisabledText = "@message.unavailable",
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.AdsTipElement),
                    },
                },
                new StoreCellItem {
                    Title = "@ads.tip.group",
                    Brief = "@pack.groups.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_groups"),
                    Reward = Rewards.AdsTipGroup,
                    Payment = PaymentMethods.AdsVideo,
                    Button = {
                        NormalText = "@get",
                        IsActive = AdsManager.IsCanShowADSVideo (),
                        DisabledText = "@message.unavailable",
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.AdsTipGroup),
                    },
                },
                new StoreCellItem {
                    Title = "@ads.tip.combination",
                    Brief = "@pack.combinations.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_combination"),
                    Reward = Rewards.AdsTipCombination,
                    Payment = PaymentMethods.AdsVideo,
                    Button = {
                        NormalText = "@get",
                        IsActive = AdsManager.IsCanShowADSVideo (),
                        DisabledText = "@message.unavailable",
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.AdsTipCombination),
                    },
                },
            },
        };

        // Unlike the ad tips, ad-video borders set IsActive to true without checking ad
        // availability, and they set no DisabledText.
        var adsBordersSection = new StoreCellItemGroup {
            Title = "@Category Borders Rewarded Video",
            Items = new[] {
                new StoreCellItem {
                    // The reward is the Ads border variant, but DisabledTime reads the same
                    // Hints.Border cooldown as the paid border cell above, so one cooldown drives
                    // both cells.
                    Title = "@Border No Reactions",
                    Brief = "@Enable Border No Reactions",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_noreaction"),
                    Reward = Rewards.AdsBorderNoReaction,
                    Payment = PaymentMethods.AdsVideo,
                    Button = {
                        NormalText = "@get",
                        IsActive = true,
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.BorderNoReaction),
                    },
                },
                new StoreCellItem {
                    Title = "@Border Hide Duplicates",
                    Brief = "@Enable Border Hide Duplicates",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_duplicates"),
                    Reward = Rewards.AdsBorderDuplicate,
                    Payment = PaymentMethods.AdsVideo,
                    Button = {
                        NormalText = "@get",
                        IsActive = true,
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.BorderDuplicate),
                    },
                },
                new StoreCellItem {
                    Title = "@Border Last Element",
                    Brief = "@Enable Border Last Element",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_lastelement"),
                    Reward = Rewards.AdsBorderFinalElements,
                    Payment = PaymentMethods.AdsVideo,
                    Button = {
                        NormalText = "@get",
                        IsActive = true,
                        DisabledTime = Game.HintsContainer.GetCooldownAsDateTime (Hints.BorderFinalElements),
                    },
                },
            },
        };

        // This single Store purchase stays active only until its store id is recorded as
        // purchased. After that, DisabledText shows the bought message.
        var advertSection = new StoreCellItemGroup {
            Title = "@Category Advert",
            Items = new[] {
                new StoreCellItem {
                    // IsPurchased is keyed by GetStoreId rather than by the reward itself, so it
                    // reflects what the purchases container recorded for that id.
                    Title = "@Wrong acts interstitial disable",
                    Brief = "@wrongacts.interstitial.disable.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_interstitial_disable"),
                    Reward = Rewards.WrongactsAdsDisable,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.WrongactsAdsDisable.GetCost (),
                        IsActive = !Game.PurchasesContainer.IsPurchased (Rewards.WrongactsAdsDisable.GetStoreId ()),
                        DisabledText = "@shop.item.bought",
                    },
                },
            },
        };

        // A nation cell is active only while Game reports the country's IAP state as NeedPurchase.
        // Any other state disables it with the opened message.
        var nationsSection = new StoreCellItemGroup {
            Title = "@Category Nations",
            Items = new[] {
                new StoreCellItem {
                    // The Germany and Usa cells differ only in keys, icon, reward and country
                    // code, so another nation would need one more cell of this shape.
                    Title = "@nation.878.name",
                    Brief = "@nation.germany.unlock.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_germany"),
                    Reward = Rewards.GermanyUnlock,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.GermanyUnlock.GetCost (),
                        DisabledText = "@shop.item.opened",
                        IsActive = Game.GetCountryIapStateByCode (CountryCodes.Germany) == CountryIAPState.NeedPurchase,
                    },
                },
                new StoreCellItem {
                    Title = "@nation.251.name",
                    Brief = "@nation.usa.unlock.description",
                    Icon = Documents.ImagesUrl ("Store/Items/shop_icon_usa"),
                    Reward = Rewards.UsaUnlock,
                    Payment = PaymentMethods.Store,
                    Button = {
                        NormalText = Rewards.UsaUnlock.GetCost (),
                        DisabledText = "@shop.item.opened",
                        IsActive = Game.GetCountryIapStateByCode (CountryCodes.Usa) == CountryIAPState.NeedPurchase,
                    },
                },
            },
        };

        // Sections are returned in this order, so index 0 is tips and index 5 is nations.
        var cells = new List<StoreCellItemGroup> {
            tipsSection,
            borderSection,
            adsTipsSection,
            adsBordersSection,
            advertSection,
            nationsSection,
        };
        // ToArray copies the list, so each call returns a new array that the caller can change
        // without affecting later calls.
        return cells.ToArray ();
    }
}
