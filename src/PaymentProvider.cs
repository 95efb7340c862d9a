/// <summary>
/// Who settled a payment: the app store, an ad, or the game itself (a free grant).
/// </summary>
public enum PaymentProvider
{
    Store,
    Ads,
    System
}
