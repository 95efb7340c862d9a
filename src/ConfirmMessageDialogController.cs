/*
 * Asks the user to confirm a message. The body shows the title and message, and the toolbar offers
 * a cancel button wired to AnswerCancel and an OK button wired to AnswerYes.
 */
using System;
using System.Collections;

public class ConfirmMessageDialogController : DialogController
{
    public struct Options
    {
        public string Title;
        public string Message;
        public Action AnswerYes;
        public Action AnswerCancel;
        public bool ShowCancel;
    }

    public override IEnumerator DidLoad(object options)
    {
        return DidLoad((Options)options);
    }

    public IEnumerator DidLoad(Options options)
    {
        // This is set to false here, whereas the other dialogs in this set pass true.
        IsDimmingClosed = false;
        {
            var child = AddChild<AlertMessage>();
            child.SetTitle(options.Title)
                .SetMessage(options.Message);
        }
        {
            var toolbar = AddToolbarBar<ButtonToolbar>();
            // A null AnswerCancel falls back to the green button type's default action. The cancel
            // item's flag is ShowCancel, while OK always gets true.
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton,
                        options.AnswerCancel ?? ToolbarItemType.GreenButton.GetDefaultAction(), "@dialog.confirm.buttons.cancel"),
                    options.ShowCancel)
                .AddItem(ToolbarItem.Create(ToolbarItemType.GreyButton, options.AnswerYes, "@screen.game.button.ok"), true);
        }
        return base.DidLoad(options);
    }
}
