/// <summary>
/// Bridges Flux actions to social services: authentication on NotifyActions.Ready, login and logout
/// per network, sharing, achievement unlocks, the native achievement and leaderboard views, and a
/// score report on each game commit. The IAction entry point checks each action type with its own
/// if and forwards it to the matching overload, without reading store or state.
/// </summary>
public class SocialReducer : IReducer<AppState> {
  public void Handle(NotifyActions.Ready action) {
    SocialManager.Main.Authenticate();
  }

	/// <summary>
	/// LoggedIn is dispatched only from the success callback, and its IsLoggedIn value is read back
	/// from SocialService for that network.
	/// </summary>
	public void Handle(SocialActions.Login action) {
		SocialService.Auth(
			network: action.Network,
			success: () => {
        Flux.Main.Dispatch(new SocialActions.LoggedIn {
          IsLoggedIn = SocialService.IsLoggedIn(action.Network),
          Network    = action.Network
        });
			}
		);
	}

	public void Handle(SocialActions.Logout action) {
		SocialService.Logout(action.Network);
	}

  public void Handle(SocialActions.Share action) {
    ShareService.Share(
      action.Network,
      action.Kind,
      action.Link,
      action.Caption,
      action.Describe,
      action.Picture
    );
  }
    
  public void Handle(SocialActions.UnlockAchievement action) {
    SocialManager.Main.UnlockAchievement(action.Achievement.id);
  }
    
  public void Handle(SocialActions.ShowAchievements action) {
    SocialManager.Main.ShowAchievementsUI();
  }
    
  public void Handle(SocialActions.ShowLeaderboard action) {
    SocialManager.Main.ShowLeaderboardUI();
  }
    
  /// <summary>
  /// The score sent is the current count of opened elements, so with 37 opened elements the report
  /// is 37.
  /// </summary>
  public void Handle(GameActions.Commit action) {
    int openedElementsCount = Game.GetCountOpenedElements();
    SocialManager.Main.ReportScore(openedElementsCount);
  }

	//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public void Handle(IAction action, IStore store, AppState state) {
    if (action is NotifyActions.Ready) {
      Handle((NotifyActions.Ready)action);
    }

    if (action is SocialActions.Login) {
      Handle((SocialActions.Login)action);
    }

    if (action is SocialActions.Logout) {
      Handle((SocialActions.Logout)action);
    }

    if (action is SocialActions.Share) {
      Handle((SocialActions.Share)action);
    }
        
    if (action is SocialActions.UnlockAchievement)	{
      Handle((SocialActions.UnlockAchievement)action);
    }

    if (action is SocialActions.ShowAchievements) {
      Handle((SocialActions.ShowAchievements)action);
    }

    if (action is SocialActions.ShowLeaderboard) {
      Handle((SocialActions.ShowLeaderboard)action);
    }

    if (action is GameActions.Commit) {
      Handle((GameActions.Commit)action);
    }
	}
}
