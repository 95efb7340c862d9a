/*
 * Builds a dismissable settings dialog with a header, the Settings component as its body and one
 * OK button, then defers to the base load.
 */
using System.Collections;

public class SettingsDialogController : FluxDialogController
{
    public override IEnumerator DidLoad(object options)
    {
        IsDimmingClosed = true;
        {
            var header = AddHeader<Header>();
            header.SetText("@dialog.setting.setting");
        }
        {
            AddChild<Settings>();
        }
        {
            var toolbar = AddToolbarBar<ButtonToolbar>();
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, "@screen.game.button.ok"), true);
        }
        return base.DidLoad(options);
    }
}
