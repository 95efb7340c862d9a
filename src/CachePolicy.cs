/// <summary>
/// Two cache policy choices, with the implicit values 0 and 1.
/// </summary>
public enum CachePolicy
{
    UseProtocolCachePolicy,
    ReloadLocalCacheData,
}
