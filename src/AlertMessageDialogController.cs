/*
 * Shows a dismissable message dialog with a title, a message and one OK button. The untyped
 * overload unboxes the options, and the typed overload does the work.
 */
using System.Collections;

public class AlertMessageDialogController : DialogController
{
    public struct Options
    {
        public string Title;
        public string Message;
    }

    public override IEnumerator DidLoad(object options)
    {
        return DidLoad((Options)options);
    }

    public IEnumerator DidLoad(Options options)
    {
        IsDimmingClosed = true;
        {
            var child = AddChild<AlertMessage>();
            child.SetTitle(options.Title)
                .SetMessage(options.Message);
        }
        {
            var toolbar = AddToolbarBar<ButtonToolbar>();
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, "@screen.game.button.ok"), true);
        }
        // This method is not an iterator, so the setup above runs at call time. Only
        // base.DidLoad's enumerator is returned.
        return base.DidLoad(options);
    }
}
