/*
 * Overlay screen holding a Notify list and a HelpContainer. NotifyReducer sends Show actions here,
 * and the Create action registers it with TutorialService. Each method looks up its child and does
 * nothing when that child is missing.
 */
using System.Collections;
using UnityEngine;

public class NotifyScreenController : FluxScreenController {
  public override IEnumerator DidLoad(object options) {
    AddChild<Notify>();
    AddChild<HelpContainer>();

    return base.DidLoad(options);
  }

  protected override RectOffset WouldSafeAreaOffset() {
    return Helper.SaveAreaRect();
  }

  public void ShowNotify(NotifyItem notifyItem) {
    Notify notify = GetChild<Notify>();
    if (notify != null) {
      notify.AddNotify(notifyItem);
    }
  }

  public void ShowPopups(params HelpContainer.PopupItem[] popups) {
    HelpContainer helpContainer = GetChild<HelpContainer>();
    if (helpContainer != null) {
      helpContainer.ReloadData(popups);
    }
  }

  public void ClearPopups() {
    HelpContainer helpContainer = GetChild<HelpContainer>();
    if (helpContainer != null) {
      // Clearing reloads the container with an empty array.
      helpContainer.ReloadData(new HelpContainer.PopupItem[] {});
    }
  }
}
