/// <summary>
/// Marker for everything that is dispatched to the store; actions are structs nested in an
/// XxxActions class.
/// </summary>
public interface IAction
{
}
