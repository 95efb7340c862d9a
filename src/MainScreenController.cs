/*
 * Main menu screen: a tank assembly view plus a welcome panel. The welcome panel's settings button
 * presents the settings dialog, and its main click pushes the nations screen. The assembly plays
 * while the screen is visible and pauses when it disappears, and loading also advances the
 * tutorial.
 */
using System.Collections;
using UnityEngine;

public class MainScreenController : FluxScreenController {
  private AssemblyOfTanks _assembly;
  private Welcome         _welcome;

  public override IEnumerator DidLoad(object options) {
    _assembly = AddChild<AssemblyOfTanks>();
    _welcome    = AddChild<Welcome>()
      .SetSettingsAction(() => {
        Flux.Main.Dispatch(new NavigationActions.Present {
          Animate      = true,
          Target       = DialogTypes.Settings
        });
      })
      .SetOnClickAction(() => {
        Flux.Main.Dispatch(new NavigationActions.Push {
          Animate      = true,
          Target       = ScreenTypes.Nations
        });
      });

    TutorialService.NextTutorial();
    return base.DidLoad(options);
  }

  public override void DidMove(IUiController toParentViewController) {
    var rt  = (RectTransform)Window.Canvas.transform;
    var lpm = rt.localToWorldMatrix;
    _assembly.transform.localPosition = rt.rect.position.ToVector3();
    // The column magnitudes of localToWorldMatrix are the canvas's world scale per axis, so a
    // canvas x scale of 0.01 gives a local x scale of 1.2 / 0.01 = 120.
    _assembly.transform.localScale    = new Vector3(1.2f / lpm.GetColumn(0).magnitude, 1.2f / lpm.GetColumn(1).magnitude, 1f);
  }

  public override void DidAppear() {
    _assembly.Play();
    _welcome.Show();
    base.DidAppear();
  }

  public override void DidDisappear() {
    _assembly.Pause();
    base.DidDisappear();
  }

  public override IEnumerator DidChangeState(AppState state) {
    return base.DidChangeState(state);
  }
}
