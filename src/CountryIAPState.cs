/// <summary>
/// Purchase status of a country: free, needs purchase, bought, or not purchasable.
/// </summary>
public enum CountryIAPState
{
    Free,
    NeedPurchase,
    Bought,
    NoPurchasable
}
