/*
 * Shows a loading view and requests the Ussr country's download when it appears. It then waits for
 * the store to report that country Ready, pauses one second, and dispatches ReadyGame, which makes
 * the main screen the navigation root.
 */
using System.Collections;

public class LoadingScreenController : FluxScreenController {
  private bool _isReady;

  public override IEnumerator DidLoad(object options) {
    AddChild<Loading>();
    return base.DidLoad(options);
  }

  public override void DidAppear() {
    Flux.Main.Dispatch(new NationActions.Download {
      Country = Game.GetCountryByCode(CountryCodes.Ussr)
    });

    base.DidAppear();
  }

  public override IEnumerator DidChangeState(AppState state) {
    Country country = Game.GetCountryByCode(CountryCodes.Ussr);

    if (Game.GetCountryReadyState(country.id) == CountryReadyState.Ready) {
      yield return new UnityEngine.WaitForSeconds(1f);
      Jobs.Main.StartCoroutine(ReadyGame());
    }
  }

  //////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

  private IEnumerator ReadyGame() {
    // Several state changes can each pass the Ready check and start this coroutine, so the flag
    // limits the dispatch to the first one.
    if (!_isReady) {
      _isReady = true;
      Flux.Main.Dispatch(new NavigationActions.ReadyGame());
    }

    yield break;
  }
}
