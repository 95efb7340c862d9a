/// <summary>
/// Takes actions through Serve and exposes its state through GetState.
/// </summary>
public interface IStore
{
    void Serve(IAction action);
    IState GetState();
}
