/// <summary>
/// Void callback signature that receives the BundleTask whose download is starting.
/// </summary>
public delegate void ApplicationStartDownloadBundle(BundleTask task);
