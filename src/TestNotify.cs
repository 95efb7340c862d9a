using UnityEngine;

public class TestNotify : MonoBehaviour
{
    private void Awake()
    {
        var achievements = Game.GetAllUnlockableAchievements().PickRandom();
        Flux.Main.Dispatch(new NotifyActions.Show
        {
            NotifyItem = new NotifyItem
            {
                Picture = achievements.PictureKey,
                Title = achievements.LocalizedName,
                Description = achievements.LocalizedAbout
            }
        });
    }
}
