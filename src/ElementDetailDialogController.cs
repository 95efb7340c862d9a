/*
 * Shows one element in a dismissable dialog. The header holds its localized name, the body holds
 * its picture and description, and the toolbar has Share and OK. Share presents the share dialog
 * with the element's link, picture, name and flavor text.
 */
using System.Collections;

public class ElementDetailDialogController : DialogController
{
    public struct Options
    {
        public ComponentElement Element;
    }

    /// <summary>
    /// Unboxes the options. A null value or any other type throws here.
    /// </summary>
    public override IEnumerator DidLoad(object options)
    {
        return DidLoad((Options)options);
    }

    public IEnumerator DidLoad(Options options)
    {
        IsDimmingClosed = true;
        {
            var header = AddHeader<Header>();
            header.SetText(options.Element.LocalizedName);
        }
        {
            var child = AddChild<ElementDetail>();
            child.Image
                .SetSprite(options.Element.PictureKey);
            child.Description
                .SetText(options.Element.LocalizedDescription);
        }
        {
            var toolbar = AddToolbarBar<ButtonToolbar>();
            // Unlike the achievement dialog, the share item here always gets true as its flag. The
            // share text uses LocalizedFlavor rather than the description shown in the body.
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton,
                        new NavigationActions.Present {
                            Animate = true,
                            Target = DialogTypes.Share,
                            Options = new ShareDialogController.Options {
                                Kind = ShareTypes.Element,
                                Link = ShareService.GetShareLink(options.Element),
                                Picture = options.Element.picture,
                                Caption = options.Element.LocalizedName,
                                Describe = options.Element.LocalizedFlavor,
                            },
                        }, "@screen.game.button.share"), true)
                   .AddItem(ToolbarItem.Create(ToolbarItemType.GreyButton, "@screen.game.button.ok"), true);
        }
        return base.DidLoad(options);
    }
}
