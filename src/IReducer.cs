/// <summary>
/// Contravariant reducer that handles an action, given the store and a state of type T.
/// </summary>
public interface IReducer <in T> where T: IState
{
    void Handle(IAction action, IStore store, T state);
}
