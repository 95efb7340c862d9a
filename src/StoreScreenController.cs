/*
 * Shop screen with a StoreTable whose buy buttons dispatch BrokerActions.Ask with the clicked
 * claim, under a navigation bar with exit and title items. On each state change it waits until the
 * end of the frame and then asks the table to refresh its data. The safe-area offset comes from
 * Helper.SaveAreaRect.
 */
using System.Collections;
using UnityEngine;

public class StoreScreenController : FluxScreenController
{
    public StoreScreenController() { }

    public override IEnumerator DidLoad(object options)
    {
        AddChild<StoreTable>()
            .SetClickBuyButtonAction(claim => Flux.Main.Dispatch(new BrokerActions.Ask
            {
                Claim = claim
            }));

        AddNavigatonBar<NavigationBar>()
            .AddItem(BarItem.Create(BarItemType.Exit))
            .AddItem(BarItem.Create(BarItemType.Title, "@screen.shop.title"));

        return base.DidLoad(options);
    }

    public override IEnumerator DidChangeState(global::AppState state)
    {
        yield return new WaitForEndOfFrame();
        var child = GetChild<StoreTable>();

        // If no StoreTable child is found, the refresh is skipped.
        if (child != null)
        {
            child.UpdateData();
        }
    }

    protected override UnityEngine.RectOffset WouldSafeAreaOffset()
    {
        return Helper.SaveAreaRect();
    }
}
