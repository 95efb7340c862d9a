/*
 * Shows the GDPR message above a toolbar with two buttons. Accepting dispatches
 * InternalActions.AllowGDPR. The policy button dispatches OpenPolicy, which NavigationReducer
 * handles by opening the localized licence link when that link is non-empty.
 */
using UnityEngine;
using System.Collections;

public class GdprScreenController : ScreenController {
  public override IEnumerator DidLoad(object options) {
    FooterHeight = 81f;
    Padding = new RectOffset(left: 30, right: 30, top: 30, bottom: 30);

    AddChild<GdprMessage>()
      .SetMessage("@screen.gdpr.message");

    this.AddToolbarBar<BorderButtonToolbar>()
      .AddItem(
        ToolbarItem.Create(ToolbarItemType.GreenButton, Flux.Main.DispatchFunc(new InternalActions.AllowGDPR()), "@screen.gdpr.btn.ok"),
        visible : true
      )
      .AddItem(
        ToolbarItem.Create(ToolbarItemType.GreyButton, Flux.Main.DispatchFunc(new NavigationActions.OpenPolicy()), "@screen.gdpr.btn.policy"),
        visible : true
      );

    return base.DidLoad(options);
  }

  protected override RectOffset WouldSafeAreaOffset() {
    return Helper.SaveAreaRect();
  }
}
