/// <summary>
/// Routes NotifyActions.Show to the notify overlay kept in NavigationState and ignores other
/// actions. The overlay is set by the Create action, so before that NotifyController is null and
/// the call throws.
/// </summary>
public class NotifyReducer : IReducer<AppState> {
	public void Handle(NotifyActions.Show action, NavigationState state) {
		state.NotifyController.ShowNotify(action.NotifyItem);
	}

	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public void Handle(IAction action, IStore store, AppState state) {
		if (action is NotifyActions.Show) {
			Handle((NotifyActions.Show)action, state.Navigation);
		}
	}
}
