/// <summary>
/// Navigation slice: the window, the notify overlay and the navigation controller, all set by the
/// Create navigation action.
/// </summary>
public class NavigationState : IState {
  public Window                Window;
  public NotifyScreenController NotifyController;
  public NavigationController  NavigationController;
}
