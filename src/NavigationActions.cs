/// <summary>
/// Screen and dialog moves. Player moves carry no FluxTag, so the tutorial checks them.
/// </summary>
public class NavigationActions
{
    public struct Dismiss : IAction
    {
        public bool Animate;
    }

    /// <summary>
    /// Dismisses, or leaves the app when nothing is left to go back to.
    /// </summary>
    public struct DismissOrExit : IAction
    {
        public bool Animate;
    }

    public struct Push : IAction
    {
        public bool Animate;
        public ScreenTypes Target;
        public object Options;
    }

    public struct Present : IAction
    {
        public bool Animate;
        public DialogTypes Target;
        public object Options;
    }

    /// <summary>
    /// Builds the navigation and overlay layers in the window and shows the first screen.
    /// </summary>
    public struct Create : IAction
    {
        public bool Animate;
        public Window Window;
        public ScreenTypes Target;
        public object Options;
    }

    public struct Pop : IAction
    {
        public bool Animate;
        public ScreenTypes Target;
    }

    /// <summary>
    /// The splash is done: the main screen replaces it.
    /// </summary>
    public struct ReadyGame : IAction
    {
    }

    public struct OpenPolicy : IAction
    {
    }
}
