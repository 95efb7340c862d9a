/// <summary>
/// Parameterless void callback signature for the move into the background.
/// </summary>
public delegate void ApplicationWillEnterBackground();
