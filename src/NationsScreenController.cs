/*
 * Lists nations in a table and acts on a tap according to the nation's accessory state,
 * dispatching a play, purchase or download action. After every store change it reloads the table,
 * so the list reflects the new state.
 */
using System;
using System.Collections;
using UnityEngine;

public class NationsScreenController : FluxScreenController {
  public override IEnumerator DidLoad(object options) {
    AddChild<NationsTable>()
      .SetSingleClickAtNation((country) => {
        NationAccessoryState state = NationsTable.GetNationAccessoryState(country);
        // Loading and Closed nations ignore the tap, and any value outside the five listed states
        // throws ArgumentOutOfRangeException.
        switch (state) {
          case NationAccessoryState.Open:
            Flux.Main.Dispatch(new NationActions.Play { Country = country });
            break;
          case NationAccessoryState.Purchase:
            Flux.Main.Dispatch(new NationActions.Purchase { Country = country });
            break;
          case NationAccessoryState.Download:
            Flux.Main.Dispatch(new NationActions.Download { Country = country });
            break;
          case NationAccessoryState.Loading:
            break;
          case NationAccessoryState.Closed:
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
      });

    this.AddNavigatonBar<NavigationBar>()
      .SetItemSpacing(100f)
      .AddItem(BarItem.Create(BarItemType.Exit, String.Empty))
      .AddItem(BarItem.Create(BarItemType.Achievements, String.Empty))
      .AddItem(BarItem.Create(BarItemType.Rules, String.Empty));

    return base.DidLoad(options);
  }

  protected override RectOffset WouldSafeAreaOffset() {
    return Helper.SaveAreaRect();
  }

  public override IEnumerator DidChangeState(AppState state) {
    // The coroutine resumes only at the end of the frame, so the reload runs after the dispatch
    // that started it has finished.
    yield return new WaitForEndOfFrame();
    NationsTable nationsTable = GetChild<NationsTable>();
    if (nationsTable != null) {
      nationsTable.ReloadData();
    }
  }
}
