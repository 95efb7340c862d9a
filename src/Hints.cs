/// <summary>
/// Nine hint kinds; the three Ads-prefixed ones mirror the three Tip kinds.
/// </summary>
public enum Hints
{
    TipGroup,
    TipElement,
    TipCombination,
    BorderDuplicate,
    BorderNoReaction,
    BorderFinalElements,
    AdsTipGroup,
    AdsTipElement,
    AdsTipCombination
}
