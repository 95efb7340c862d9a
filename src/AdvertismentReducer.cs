/*
 * Decides when adverts run and caps how many are started. A verified pair that completes the
 * selection is checked against the game's error count and may serve ShowInterstitial. Both show
 * handlers share the CountShowAds counter in the metrics state, return once it reaches three, and
 * count only starts that the ads manager reports as successful.
 */
using UnityEngine;

public class AdvertismentReducer:IReducer<AppState>
{
    public void Handle(GameActions.Verify action, IStore store, GameState state)
    {

        //В случае завершения выбора пары
        if (!state.IsComplete || Game.IsWrongactsAdsDisable()) return;
        Debug.Log($"state.CountError = {state.CountError}");
        bool isShow;
        // With any purchase on record, only an error count of exactly 50 triggers an advert;
        // without one, exactly 11, 24 or 37 do, so a run of 12 misses shows a single advert, at
        // the 11th.
        if (Game.PurchasesContainer.HasPurchases())
        {
            isShow = state.CountError == 50;
        }
        else
        {
            isShow = state.CountError == 11 || state.CountError == 24 || state.CountError == 37;
        }
        if (isShow)
        {
            store.Serve(new AdvertismentActions.ShowInterstitial());
        }
        
    }
    public void Handle(AdvertismentActions.ShowInterstitial action, IStore store, MetrikaState state)
    {
        Debug.Log($"state.CountShowAds = {state.CountShowAds}");
        // ограничение показа рекламы
        if (state.CountShowAds>=3) return;
        //show interstitial
        var result = Game.AdsManager.InitiateInterstitial(string.Empty);
        Debug.LogFormat("result Game.AdsManager.InitiateInterstitial {0} ", result);
        if (result)
        {
            state.CountShowAds++;
        }
    }

    public void Handle(AdvertismentActions.ShowVideo action, IStore store, MetrikaState state)
    {
        Debug.Log($"state.CountShowAds = {state.CountShowAds}");
        // ограничение показа рекламы
        if (state.CountShowAds >= 3) return;
        //show video
        var result = Game.AdsManager.InitiateVideo(string.Empty);
        if (result)
        {
            state.CountShowAds++;
        }

    }

    public void Handle(IAction action, IStore store, AppState state)
    {
        if (action is GameActions.Verify)
        {
            Handle((GameActions.Verify) action, store, state.Game);
        }

        if (action is AdvertismentActions.ShowInterstitial)
        {
            Handle((AdvertismentActions.ShowInterstitial)action,store, state.Metrika);
        }

        if (action is AdvertismentActions.ShowVideo)
        {
            Handle((AdvertismentActions.ShowVideo)action, store, state.Metrika);
        }
    }
}
