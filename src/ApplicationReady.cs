/// <summary>
/// Parameterless void callback signature for signaling that the application is ready.
/// </summary>
public delegate void ApplicationReady();
