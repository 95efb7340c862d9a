/// <summary>
/// Void callback signature that receives the BundleTask whose download ended.
/// </summary>
public delegate void ApplicationEndDownloadBundle(BundleTask task);
