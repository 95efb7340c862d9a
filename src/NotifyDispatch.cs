/// <summary>
/// Subscriber called with the store's state after every dispatch.
/// </summary>
public delegate void NotifyDispatch(IState state);
