using System;
using System.Collections.Generic;

/// <summary>
/// Dispatch passes an action through every middleware, then Serve, then tells the subscribers.
/// Serve runs the reducers only. Both may be called again from inside a reducer or a subscriber.
/// </summary>
public class Store : IStore
{
    private readonly IState _state;
    private readonly Action<IAction, IStore>[] _reducers;
    private readonly IMiddleware[] _middlewares;
    private readonly List<NotifyDispatch> _subscribers = new List<NotifyDispatch>();

    public Store(IState state, Action<IAction, IStore>[] reducers, IMiddleware[] middlewares)
    {
        _state = state;
        _reducers = reducers;
        _middlewares = middlewares;
    }

    /// <summary>
    /// Several actions travel as one complex action, so a middleware sees them as one step.
    /// </summary>
    public void Dispatch(params IAction[] actions)
    {
        var action = actions.Length == 1 ? actions[0] : FluxUtils.CreateComplexActions(actions);
        var pass = true;
        foreach (var middleware in _middlewares)
        {
            pass &= middleware.Handle(action);
        }
        if (!pass) return;

        Serve(action);

        // A subscriber may add or remove subscribers; one removed meanwhile is not called.
        foreach (var subscriber in _subscribers.ToArray())
        {
            if (_subscribers.Contains(subscriber)) subscriber(_state);
        }
    }

    public Action DispatchFunc(params IAction[] actions)
    {
        return () => Dispatch(actions);
    }

    public void AddSubscribe(NotifyDispatch the_delegate)
    {
        _subscribers.Add(the_delegate);
    }

    /// <summary>
    /// Delegates are equal when target and method are, so a newly built one removes the old.
    /// </summary>
    public void RmSubscribe(NotifyDispatch the_delegate)
    {
        _subscribers.Remove(the_delegate);
    }

    public void Serve(IAction action)
    {
        var complex = action as FluxUtils.ComplexAction;
        if (complex != null)
        {
            foreach (var item in complex.Actions) Serve(item);
            return;
        }
        foreach (var reducer in _reducers)
        {
            reducer(action, this);
        }
    }

    public IState GetState()
    {
        return _state;
    }
}
