/// <summary>
/// Action that shows an in-game notification.
/// </summary>
public class NotifyActions
{

    public struct Show:IAction
    {
        public NotifyItem NotifyItem;
    }
}
