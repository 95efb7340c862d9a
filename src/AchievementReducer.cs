/// <summary>
/// Reacts to two actions. An unlock saves the achievement first, then serves a notification built
/// from its picture key, localized name and description, and finally forwards the same achievement
/// as a social unlock. A committed recipe is passed to the achievements manager for evaluation. The
/// IAction dispatcher routes by runtime type, and each action matches at most one branch.
/// </summary>
public class AchievementReducer:IReducer<AppState>
{
    public void Handle(AchievementActions.Unlock action, IStore store)
    {
        //unlock achievement
        Game.SaveUnlockAchievement(action.Achievement);

        //show notification in interface
        store.Serve(new NotifyActions.Show()
        {
            NotifyItem = new NotifyItem()
            {
                Picture = action.Achievement.PictureKey,
                Title = action.Achievement.LocalizedName,
                Description = action.Achievement.LocalizedAbout
            }
        });



        store.Serve(new SocialActions.UnlockAchievement()
        {
            Achievement = action.Achievement   
        });
        
        
    }

    public void Handle(GameActions.Commit action, IStore store)
    {
        Game.AchievementsManager.Evaluate(action.Recipe);
    }

    public void Handle(IAction action, IStore store, AppState state)
    {
        if (action is AchievementActions.Unlock)
        {
            Handle((AchievementActions.Unlock) action, store);
        }

        if (action is GameActions.Commit)
        {
            Handle((GameActions.Commit) action, store);
        }

    }
}
