/// <summary>
/// What a nation's row offers: play it, buy it, download its bundle, wait for the download, or
/// nothing yet (coming soon).
/// </summary>
public enum NationAccessoryState
{
    Open,
    Purchase,
    Download,
    Loading,
    Closed
}
