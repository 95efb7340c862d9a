/*
 * Screen base that subscribes to Flux.Main before the base DidAppear and unsubscribes before the
 * base WillDisappear. Each notification is cast to AppState and starts the virtual DidChangeState
 * coroutine, which is empty by default.
 */
using System.Collections;

public class FluxScreenController : ScreenController {
  public override IEnumerator DidLoad(object options) {
    yield return base.DidLoad(options);
  }

  public override void DidAppear() {
    Flux.Main.AddSubscribe(the_delegate: new NotifyDispatch(DidChangeState));
    base.DidAppear();
  }

  public override void WillDisappear() {
    Flux.Main.RmSubscribe(the_delegate: new NotifyDispatch(DidChangeState));
    base.WillDisappear();
  }

  private void DidChangeState(IState state) {
    StartCoroutine(DidChangeState((AppState)state));
  }

  public virtual IEnumerator DidChangeState(AppState state) {
    yield break;
  }
}
