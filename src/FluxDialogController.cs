/*
 * Dialog base that is subscribed to Flux.Main from DidAppear to WillDisappear. Each state
 * notification is cast to AppState and runs the virtual Handle coroutine, which is empty unless a
 * subclass overrides it.
 */
using System.Collections;

public class FluxDialogController : DialogController {
  public override IEnumerator DidLoad(object options) {
    yield return base.DidLoad(options);
  }

  public override void DidAppear() {
    base.DidAppear();
    Flux.Main.AddSubscribe(the_delegate: new NotifyDispatch(Handle));
  }

  public override void WillDisappear() {
    base.WillDisappear();
    Flux.Main.RmSubscribe(the_delegate: new NotifyDispatch(Handle));
  }

  private void Handle(IState state) {
    StartCoroutine(Handle((AppState)state));
  }

  public virtual IEnumerator Handle(AppState state) {
    yield break;
  }
}
