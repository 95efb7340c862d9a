/*
 * Handles the bundle download lifecycle: Download queues the task on the main asset bundle
 * manager, Start does nothing, and a failed End opens a confirm dialog about the network
 * connection. Its Yes closes the dialog and serves Download again with the same task; its Cancel
 * serves DismissOrExit.
 */
using UnityEngine;

public class AssetsBundleReducer:IReducer<AppState>
{
    public void Handle(AssetsBundleActions.End action, IStore store, AppState state)
    {
        // A successful task leaves nothing to do here; only a failed one is offered for retry.
        if (action.Task.IsSuccess) return;
        Debug.Log("Verify internet connection");
        store.Serve(new NavigationActions.Present()
        {
            Animate = true,
            Target = DialogTypes.ConfirmMessage,
            Options = new ConfirmMessageDialogController.Options()
            {
                Message = "@dialog.verify.network.connection",
                Title = "@dialog.verify.network.connection.title",
                ShowCancel = true,
                AnswerYes = () =>
                {
                    // The dialog is dismissed before the retry is served, and the retry reuses the
                    // captured task object rather than building a new one.
                    store.Serve(new NavigationActions.Dismiss(){Animate = true});
                    store.Serve(new AssetsBundleActions.Download(){Task = action.Task});
                },
                AnswerCancel = () =>
                {
                    store.Serve(new NavigationActions.DismissOrExit(){Animate = true});
                }
            }
        });
    }

    public void Handle(AssetsBundleActions.Start action, IStore store, AppState state)
    {
    }

    public void Handle(AssetsBundleActions.Download action, IStore store, AppState state)
    {
        AssetBundleManager.Main.AddTask(action.Task);
    }

    public void Handle(IAction action, IStore store, AppState state)
    {
        if (action is AssetsBundleActions.Download)
        {
            Handle((AssetsBundleActions.Download)action,store, state);
        }
        if (action is AssetsBundleActions.End)
        {
            Handle((AssetsBundleActions.End)action,store,state);
        }
        if (action is AssetsBundleActions.Start)
        {
            Handle((AssetsBundleActions.Start)action,store,state);
        }

    }
}
