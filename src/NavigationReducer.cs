/*
 * Reducer that turns navigation actions into changes on the controllers stored in NavigationState.
 * The IAction entry point tests the action against each navigation type and forwards it to the
 * matching overload. Create has to run before the stack-changing actions, since it sets the
 * controllers they reach through state. Stack changes are queued as coroutines on Jobs.Main.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class NavigationReducer : IReducer<AppState> {
	public void Handle(NavigationActions.Dismiss action, NavigationState state) {
		// At the root nothing is popped; instead a quit confirmation is presented, and its Yes
		// answer calls Application.Quit.
		if (!state.NavigationController.IsTopLevel) {
			Jobs.Main.StartCoroutineSequence(
				state.NavigationController.PopScreenController(action.Animate)
			);
		} else {
			Flux.Main.Dispatch(
				new NavigationActions.Present {
					Animate = true,
					Target = DialogTypes.ConfirmMessage,
					Options = new ConfirmMessageDialogController.Options {
						Message = "@dialog.confirm.quit",
						Title = "@dialog.confirm.quit.title",
						ShowCancel = true,
						AnswerYes = () => { UnityEngine.Application.Quit(); }
					}
				}
			);
		}
	}

	public void Handle(NavigationActions.DismissOrExit action, NavigationState state) {
		// Pops only while more than two controllers are stacked: a count of 3 pops, but a count of
		// 2 quits at once without confirmation.
		if (state.NavigationController.Stack.Count > 2) {
	  	Jobs.Main.StartCoroutineSequence(
	  		state.NavigationController.PopScreenController(action.Animate)
	  	);
		} else {
			UnityEngine.Application.Quit();
	  }
  }

	public void Handle(NavigationActions.Push action, NavigationState state) {
		var vc = Factory.Create(action.Target, action.Options);
	  Jobs.Main.StartCoroutineSequence(
	  	state.NavigationController.PushScreenController(vc, animate: action.Animate)
	  );
  }

	/// <summary>
	/// Follows the same path as Push: dialogs are built by Factory from the target and pushed onto
	/// the same stack as screens.
	/// </summary>
	public void Handle(NavigationActions.Present action, NavigationState state) {
		var vc = Factory.Create(action.Target, action.Options);
	  Jobs.Main.StartCoroutineSequence(
	    state.NavigationController.PushScreenController(vc, animate: action.Animate)
	  );
  }

	public void Handle(NavigationActions.Create action, NavigationState state) {
		var navigationController = Factory.Create<NavigationController>(ScreenLayout.Navigation);
		var notifyScreenCtrl     = Factory.Create<NotifyScreenController>(ScreenLayout.Overlay);
		var controller           = Factory.Create(action.Target, action.Options);

		TutorialService.SetController(notifyScreenCtrl);

		// State is assigned first because building the sequence's arguments calls Present and
		// PushScreenController through these fields at once, and unset fields would be null.
		state.Window                = action.Window;
		state.NavigationController  = navigationController;
		state.NotifyController      = notifyScreenCtrl;

		Jobs.Main.StartCoroutineSequence(
			state.Window.Present(navigationController),
			state.Window.Present(notifyScreenCtrl),
			state.NavigationController.PushScreenController(controller, animate: action.Animate)
		);
	}

	public void Handle(NavigationActions.Pop action, NavigationState state) {
   	// Controllers are matched by Tag against the target cast to int, and no match leaves the stack
   	// unchanged.
   	var vc = state.NavigationController.FirstOrDefault(i => i.Tag == (int)action.Target);
   	if (vc == null) { return; }

  	Jobs.Main.StartCoroutineSequence(
			state.NavigationController.PopScreenController(vc, action.Animate)
		);
	}

	public void Handle(NavigationActions.ReadyGame action, NavigationState state) {
		// A new main screen replaces the stack's root, started with StartCoroutine rather than the
		// sequence the other handlers use.
		var vc = Factory.Create(ScreenTypes.Main);

		Jobs.Main.StartCoroutine(
			state.NavigationController.SetRootScreenController(vc)
		);
	}

	public void Handle(NavigationActions.OpenPolicy action, NavigationState state) {
		var link = "@url.licence".Localized();
		// A null or empty localized link opens nothing.
		if (!string.IsNullOrEmpty(link)) {
			UnityEngine.Application.OpenURL(link);
		}
	}

	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public void Handle(IAction action, IStore store, AppState state) {
		// These are independent ifs rather than else-ifs, so an action reaches every overload
		// whose type it matches.
		if (action is NavigationActions.Dismiss) {
			Handle((NavigationActions.Dismiss)action, state.Navigation);
		}

		if (action is NavigationActions.DismissOrExit) {
			Handle((NavigationActions.DismissOrExit)action, state.Navigation);
		}

		if (action is NavigationActions.Push)	{
			Handle((NavigationActions.Push)action, state.Navigation);
		}

		if (action is NavigationActions.Present) {
			Handle((NavigationActions.Present)action, state.Navigation);
		}

		if (action is NavigationActions.Create)	{
			Handle((NavigationActions.Create)action, state.Navigation);
		}

		if (action is NavigationActions.Pop) {
			Handle((NavigationActions.Pop)action, state.Navigation);
		}

		if (action is NavigationActions.ReadyGame) {
			Handle((NavigationActions.ReadyGame)action, state.Navigation);
		}

		if (action is NavigationActions.OpenPolicy) {
			Handle((NavigationActions.OpenPolicy)action, state.Navigation);
		}
	}
}
