/*
 * After GDPR consent, saves the flag and then dispatches ReadyGame through the main Flux instance
 * rather than the passed store.
 */
using UnityEngine;

public class InternalReducer:IReducer<AppState>
{
    public void Handle(InternalActions.AllowGDPR action, IStore store)
    {
        Game.SetGDPDAllow();
        Flux.Main.Dispatch(new NavigationActions.ReadyGame()); 
    }

    public void Handle(IAction action, IStore store, AppState state)
    {
        if (action is InternalActions.AllowGDPR)
        {
            Handle((InternalActions.AllowGDPR) action, store);
        }
    }
}
