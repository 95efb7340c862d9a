/*
 * Help screen that shows a RulesTable under a navigation bar with exit, a localized title and next
 * items. DidLoad returns the base coroutine directly, so the children are added as soon as it is
 * called. The safe-area offset comes from Helper.SaveAreaRect.
 */
using System.Collections;

public class RulesScreenController : ScreenController
{
    public RulesScreenController() { }

    public override IEnumerator DidLoad(object options)
    {
        AddChild<RulesTable>();

        AddNavigatonBar<NavigationBar>()
            .AddItem(BarItem.Create(BarItemType.Exit))
            .AddItem(BarItem.Create(BarItemType.Title, "@screen.help.title"))
            .AddItem(BarItem.Create(BarItemType.Next));

        return base.DidLoad(options);
    }

    protected override UnityEngine.RectOffset WouldSafeAreaOffset()
    {
        return Helper.SaveAreaRect();
    }
}
