/*
 * Builds a dismissable dialog with a share-settings header, an Accounts body and one OK button,
 * then refreshes that Accounts body each time the dialog handles an app state.
 */
using System.Collections;

public class AccountsDialogController : FluxDialogController
{
    public override IEnumerator DidLoad(object options)
    {
        IsDimmingClosed = true;
        {
            var header = AddHeader<Header>();
            header.SetText("@dialog.setting.share");
        }
        {
            var child = AddChild<Accounts>();
        }
        {
            var toolbar = AddToolbarBar<ButtonToolbar>();
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, "@screen.game.button.ok"), true);
        }
        return base.DidLoad(options);
    }

    /// <summary>
    /// This is an iterator, so nothing in it runs until the caller enumerates it. The state
    /// argument is not read; every handled state triggers the same refresh.
    /// </summary>
    public override IEnumerator Handle(AppState state)
    {
        var component = GetChild<Accounts>();
        // The check uses the type's bool conversion, so a missing child skips the refresh instead
        // of throwing.
        if (component)
        {
            component.UpdateData();
        }
        yield break;
    }
}
