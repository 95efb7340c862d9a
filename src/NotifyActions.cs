/// <summary>
/// Notification actions; Ready tells that the app has started.
/// </summary>
public class NotifyActions
{

    public struct Show:IAction
    {
        public NotifyItem NotifyItem;
    }

    public struct Ready : IAction
    {
    }
}
