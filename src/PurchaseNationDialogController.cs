/*
 * Confirms unlocking a nation. The body shows the flag, note, title and brief, and the toolbar
 * offers a purchase button, a free-unlock button and cancel, all taken from the given options.
 */
using System;
using System.Collections;
using UnityEngine;

public class PurchaseNationDialogController : DialogController
{
    public struct Options
    {
        public string Flag;
        public string Title;
        public string Brief;
        public string Cost;
        public string Note;
        public bool IsFree;
        public Action OnPurchase;
    }

    public override IEnumerator DidLoad(object options)
    {
        return DidLoad((Options)options);
    }

    public IEnumerator DidLoad(Options options)
    {
        {
            var child = AddChild<ConfirmPurchaseNation>();
            child.SetFlag(options.Flag)
                .SetNote(options.Note)
                .SetTitle(options.Title)
                .SetBrief(options.Brief);
        }
        {
            var toolbar = AddToolbarBar<ButtonToolbar>();
            // Both unlock items call OnPurchase, and their flags are !IsFree and IsFree, so
            // exactly one is true. For example, IsFree false gives true to the button labelled
            // with Cost. Cancel always gets true.
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, options.OnPurchase, options.Cost),
                    !options.IsFree)
                .AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, options.OnPurchase, "@dialog.confirm.buttons.free"),
                    options.IsFree)
                .AddItem(ToolbarItem.Create(ToolbarItemType.GreyButton, "@dialog.confirm.buttons.cancel"), true);
        }
        return base.DidLoad(options);
    }
}
