/// <summary>
/// Parameterless void callback signature for the return to the foreground.
/// </summary>
public delegate void ApplicationWillEnterForeground();
