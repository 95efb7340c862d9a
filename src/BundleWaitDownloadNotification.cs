/// <summary>
/// Void callback signature that receives a BundleTask while it waits to download.
/// </summary>
public delegate void BundleWaitDownloadNotification(BundleTask task);
