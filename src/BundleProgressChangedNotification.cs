/// <summary>
/// Void callback signature that receives a BundleTask when its progress changes.
/// </summary>
public delegate void BundleProgressChangedNotification(BundleTask task);
