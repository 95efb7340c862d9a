/// <summary>
/// Void callback signature that receives one Achievement to process.
/// </summary>
public delegate void ApplicationProcessAchievement(Achievement achievement);
