/// <summary>
/// Parameterless void callback signature for a back-button notification.
/// </summary>
public delegate void ApplicationBackButton();
