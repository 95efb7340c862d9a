/// <summary>
/// Actions switching sound and music on or off via Status.
/// </summary>
public class SettingsActions
{
    public struct Sound : IAction
    {
        public bool Status;
    }

    public struct Music : IAction
    {
        public bool Status;
    }
}
