/*
 * Shows one achievement in a dismissable dialog. The header holds its localized name, the body
 * holds its picture and description, and the toolbar has Share and OK buttons. Share presents the
 * share dialog prefilled with the achievement's link, picture, name and description.
 */
using System.Collections;

public class AchievementDetailDialogController : DialogController
{
    public struct Options
    {
        public Achievement Achievement;
    }

    /// <summary>
    /// Unboxes the untyped options and forwards them. A null value or any type other than Options
    /// throws here.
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
            header.SetText(options.Achievement.LocalizedName);
        }
        {
            var child = AddChild<AchievementDetail>();
            child.SetIamge(options.Achievement.PictureKey)
                .SetDescription(options.Achievement.LocalizedAbout);
        }
        {
            // The share item gets Game.IsUnlockableAchievement(id) as its flag, while OK always
            // gets true. The Present action and its options are built now, so
            // ShareService.GetShareLink runs when the dialog loads, not when the button is tapped.
            var toolbar = AddToolbarBar<ButtonToolbar>();
            toolbar.AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton,
                    new NavigationActions.Present {
                        Animate = true,
                        Target = DialogTypes.Share,
                        Options = new ShareDialogController.Options {
                            Kind = ShareTypes.Achievement,
                            Link = ShareService.GetShareLink(options.Achievement),
                            Picture = options.Achievement.picture,
                            Caption = options.Achievement.LocalizedName,
                            Describe = options.Achievement.LocalizedAbout,
                        },
                    }, "@screen.game.button.share"),
                   Game.IsUnlockableAchievement(options.Achievement.id))
                .AddItem(ToolbarItem.Create(ToolbarItemType.GreyButton, "@screen.game.button.ok"), true);
        }
        return base.DidLoad(options);
    }
}
