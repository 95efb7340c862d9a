/// <summary>
/// Handles an action and returns a bool; StartGame passes two middlewares to the store.
/// </summary>
public interface IMiddleware
{
    bool Handle(IAction action);
}
