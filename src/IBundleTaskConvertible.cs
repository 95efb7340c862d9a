/// <summary>
/// Adds a uint cache code to the URL-string conversion it inherits.
/// </summary>
public interface IBundleTaskConvertible : IUrlRequestConvertible
{
    uint GetCacheCode();
}
