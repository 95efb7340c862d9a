/// <summary>
/// Void callback signature that receives a BundleTask when its download ends.
/// </summary>
public delegate void BundleEndDownloadNotification(BundleTask task);
