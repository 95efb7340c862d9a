/// <summary>
/// Actions of the game's own flow.
/// </summary>
public class InternalActions
{
    /// <summary>
    /// The player accepted the data policy.
    /// </summary>
    public struct AllowGDPR : IAction
    {
    }
}
