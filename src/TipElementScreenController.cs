/*
 * Tip dialog that shows the elements a recipe produces, each with its picture key, localized name
 * and localized description, above a single green OK button. The footer height, padding, margin
 * and modal transition are set before any child is added. DidLoad returns the base coroutine
 * directly, so the children exist as soon as it is called.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class TipElementScreenController : ScreenController
{
    public struct Options
    {
        public Recipe Recipe;
    }

    public TipElementScreenController() { }

    public override IEnumerator DidLoad(object options)
    {
        // Unboxing requires an Options struct; null or any other type throws.
        return DidLoad((Options)options);
    }

    public IEnumerator DidLoad(Options options)
    {
        FooterHeight = 81f;
        Padding = new RectOffset(0, 0, 0, 0);
        Margin = new RectOffset(20, 20, 0, 20);
        // Turns off the modal transition for this dialog.
        this.ModalTransitionStyle = ModalTransitionStyle.No;

        AddChild<TipElement>()
            .SetCaption("@screen.tip.newelement.caption")
            .SetResult(options.Recipe.results.Select(Game.DataSet.GetElementById)
                .Select(p => new TipElement.Result
                {
                    ImageElement = p.PictureKey,
                    TitleElement = p.LocalizedName,
                    BriefElement = p.LocalizedDescription
                }).ToArray());

        AddToolbarBar<BorderButtonToolbar>()
            .AddItem(ToolbarItem.Create(ToolbarItemType.GreenButton, "@screen.game.button.ok"), true);

        return base.DidLoad(options);
    }

    protected override UnityEngine.RectOffset WouldSafeAreaOffset()
    {
        return Helper.SaveAreaRect();
    }
}
