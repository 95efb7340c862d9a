/// <summary>
/// Parameterless void callback signature for signaling that the application is terminating.
/// </summary>
public delegate void ApplicationTerminate();
