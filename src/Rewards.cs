/// <summary>
/// What a claim grants; AwardReducer turns each into hints, time, a nation or a setting.
/// </summary>
public enum Rewards
{
    Nothing,
    AdsTipGroup,
    AdsTipElement,
    AdsTipCombination,
    AdsBorderDuplicate,
    AdsBorderNoReaction,
    AdsBorderFinalElements,
    TipGroup15,
    TipElement20,
    TipCombination10,
    BorderDuplicate,
    BorderNoReaction,
    BorderFinalElements,
    UkUnlock,
    UsaUnlock,
    FranceUnlock,
    GermanyUnlock,
    WrongactsAdsDisable
}
