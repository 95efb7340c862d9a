using System;
using System.Linq;

/// <summary>
/// Holds the one store of the game; StoreCreator builds it and Main hands it out.
/// </summary>
public static class Flux
{
    public static Store Main { get; private set; }

    /// <summary>
    /// Forgets any earlier store; StoreCreator sets the new one.
    /// </summary>
    public static void Init()
    {
        Main = null;
    }

    /// <summary>
    /// Reducers run in array order, middlewares too.
    /// </summary>
    public static void StoreCreator<T>(T state, IReducer<T>[] reducers, IMiddleware[] middlewares) where T : IState
    {
        Main = new Store(state,
            reducers.Select(r => (Action<IAction, IStore>) ((action, store) => r.Handle(action, store, state))).ToArray(),
            middlewares);
    }
}
