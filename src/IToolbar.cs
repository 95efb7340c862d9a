/// <summary>
/// Toolbar contract that holds a settable reference to its NavigationController.
/// </summary>
public interface IToolbar
{
    NavigationController NavigationController
    {
        get;
        set;
    }
}
