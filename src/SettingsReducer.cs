/// <summary>
/// Applies settings actions. Music stores its flag in Game.Settings and starts or stops
/// AudioFxMusic to match, while Sound only stores its flag.
/// </summary>
public class SettingsReducer : IReducer<AppState> {
	public void Handle(SettingsActions.Music action) {
		Game.Settings.Music = action.Status;

		if (action.Status) {
			AudioFxMusic.Instance.Play();
		} else {
      AudioFxMusic.Instance.Stop();
		}
	}

	public void Handle(SettingsActions.Sound action) {
		Game.Settings.Sound = action.Status;
	}

	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public void Handle(IAction action, IStore store, AppState state) {
		if (action is SettingsActions.Music)	{
			Handle((SettingsActions.Music)action);
		}

		if (action is SettingsActions.Sound) {
			Handle((SettingsActions.Sound)action);
		}
	}
}
