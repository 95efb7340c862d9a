/*
 * On Awake, picks a random unlockable achievement and dispatches a notification through Flux.Main
 * showing its picture, localized name and description.
 */
using UnityEngine;

public class TestNotify : MonoBehaviour
{
    private void Awake()
    {
        var achievement = Game.GetAllUnlockableAchievements().PickRandom();
        Flux.Main.Dispatch(new NotifyActions.Show
        {
            NotifyItem = new NotifyItem
            {
                Picture = achievement.PictureKey,
                Title = achievement.LocalizedName,
                Description = achievement.LocalizedAbout
            }
        });
    }
}
