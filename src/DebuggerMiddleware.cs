/*
 * Logs every action with a [Flux] prefix and always lets it pass.
 */
using UnityEngine;

public class DebuggerMiddleware : IMiddleware
{
    public bool Handle(IAction action)
    {
          Debug.LogFormat("[Flux]: {0}", action);
        return true;
    }
}
