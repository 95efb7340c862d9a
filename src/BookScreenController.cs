/*
 * Builds the per-country book screen as a three-cell pager: an alphabet, a glossary of the
 * country's opened elements and a timeline of its transactions. The alphabet and glossary drive
 * each other: picking a letter moves the glossary to it and snaps the pager there, while the
 * glossary's letter action snaps back to the alphabet. Picking an element in either list presents
 * the element detail dialog.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ru.cyvomex.tanks.utils;

public class BookScreenController : ScreenController {
  public struct Options {
    public Country Country;
  }

  private const string GlossarySegmentKeyCode = "@screen.glossary.menu.glossary";
  private const string TimelineSegmentKeyCode = "@screen.glossary.menu.history";

  public override IEnumerator DidLoad(object options) {
    // options must be a boxed Options: null makes the unboxing throw NullReferenceException, and
    // any other type throws InvalidCastException.
    return DidLoad((Options)options);
  }

  private IEnumerator DidLoad(Options options) {
  	MasksToBounds = true;
  	
    // Cells are indexed in the order they are added (alphabet 0, glossary 1, timeline 2), so
    // starting at index 1 opens on the glossary.
    var pager = AddChild<Pager>()
      .SetStartingIndex(1);

  	var abc = pager.AddCell<Alphabet>();

    var glossary = pager
      .AddCellWithKeyCode<GlossaryTable>(GlossarySegmentKeyCode);

    glossary
      .SetSelectedElementAction((elem) => {
        Flux.Main.Dispatch(new NavigationActions.Present {
          Animate = true,
          Target  = DialogTypes.ElementDetail,
          Options = new ElementDetailDialogController.Options {
            Element = elem
          }
        });
      })
      .SetSelectedCharAction((ch) => {
        pager.SnapToIndex(0);
      })
      .InitWith(Game.GetOpenedElementsByCountryId(options.Country.id));

    // Configured only after the glossary exists, because its letter check and its selection both
    // call the glossary's methods.
    abc
       .SetVerifyChar(new HandlerVerifyChar(glossary.HasAvailableChar))
       .SetSelectedAction(glossary.MoveToChar)
       .SetSelectedAction((ch) => {
         pager.SnapToKeyCode(GlossarySegmentKeyCode);
       })
       .SetLocale(UtilLocale.Instance.GetLocale())
       .Init();

    pager
      .AddCellWithKeyCode<TimelineTable>(TimelineSegmentKeyCode)
      .SetSelectedElement((elem) => {
        Flux.Main.Dispatch(new NavigationActions.Present {
          Animate = true,
          Target  = DialogTypes.ElementDetail,
          Options = new ElementDetailDialogController.Options {
            Element = elem
          }
        });
      })
      .InitWith(Game.GetTransactions(options.Country.id).ToList());

    this.AddNavigatonBar<NavigationBar>()
      .AddItem(BarItem.Create(BarItemType.Exit, String.Empty))
      .AddItem(pager.CreateBarItem());

    return base.DidLoad(options);
  }

  protected override RectOffset WouldSafeAreaOffset() {
    return Helper.SaveAreaRect();
  }
}
