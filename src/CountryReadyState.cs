/// <summary>
/// Whether a country's content is ready or must be downloaded first.
/// </summary>
public enum CountryReadyState
{
    Ready,
    NeedDownload
}
