/*
 * Confirms buying a tip pack. The body shows the icon, title, brief and header from the options,
 * and the toolbar has a cancel button and an OK button that runs OnPurchase.
 */
using System;
using System.Collections;
using UnityEngine;

public class PurchaseTipDialogController : DialogController
{
    public struct Options
    {
        public string Icon;
        public string Cost;
        public string Title;
        public string Brief;
        public string Header;
        public Action OnPurchase;
    }

    public override IEnumerator DidLoad(object options)
    {
        return DidLoad((Options)options);
    }

    public IEnumerator DidLoad(Options options)
    {
        {
            var child = AddChild<ConfirmPurchase>();
            child.SetIcon(options.Icon)
                .SetTitle(options.Title)
                .SetBrief(options.Brief)
                .SetHeader(options.Header);
        }
        {
            var toolbar = AddToolbarBar<ButtonToolbar>();
            // Cancel is the green item and is created without an explicit action. OK is grey and
            // is the only item wired to OnPurchase.
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, "@dialog.confirm.buttons.cancel"), true)
                .AddItem(ToolbarItem.Create(ToolbarItemType.GreyButton, options.OnPurchase, "@screen.game.button.ok"), true);
        }
        return base.DidLoad(options);
    }
}
