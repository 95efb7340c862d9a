/// <summary>
/// How a claim is paid for.
/// </summary>
public enum PaymentMethods
{
    Store,
    AdsVideo,
    AdsInterstitial,
    Free
}
