/*
 * Connects country selection to bundle downloads. Play unlocks the country if needed, remembers it
 * as selected and serves a download of its bundle; a successful End whose task data is that same
 * country pushes the game screen for it. Download alone only fetches, and Purchase opens the
 * nation purchase dialog for a claim built from the country.
 */
using System;

public class NationReducer:IReducer<AppState>
{
    public void Handle(NationActions.Download action, IStore store)
    {
        store.Serve(new AssetsBundleActions.Download()
        {
            Task = BundleTask.Create(action.Country)
        });
        

    }
    public void Handle(NationActions.Play action, IStore store, NationsState state)
    {
        //small fix for new and existed users
        Game.UnlockCountryIfNeeded(action.Country.CountryCode);
        // The selection is stored before the download is served because the End handler compares
        // the finished task against it.
        state.SelectedCountry = action.Country;
        store.Serve(new AssetsBundleActions.Download()
        {
            Task = BundleTask.Create(action.Country)
        });

    }

    public void Handle(NationActions.Purchase action, IStore store)
    {
        store.Serve(new BrokerActions.AskNation()
        {
            Claim = Claim.Create(action.Country)
        });

    }
    public void Handle(AssetsBundleActions.End action, IStore store, NationsState state)
    {
        if(!action.Task.IsSuccess) return;
        // Tasks not created for a country are ignored, as are finished downloads for any country
        // other than the selected one, such as one fetched by NationActions.Download.
        var country = action.Task.UserData as Country;
        if (country == null) return;
        if (country.Equals(state.SelectedCountry))
        {
            store.Serve(new NavigationActions.Push()
            {
                Animate = true,
                Target = ScreenTypes.Game,
                Options = new PadScreenController.Options()
                {
                    Country = country
                }
            });
        }
    }

    public void Handle(IAction action, IStore store, AppState state)
    {
        if (action is NationActions.Download)
        {
            Handle((NationActions.Download)action, store);
        }


        if (action is NationActions.Play)
        {
            Handle((NationActions.Play) action,store, state.Nations);
        }
        if (action is NationActions.Purchase)
        {
            Handle((NationActions.Purchase) action, store);
        }

        if (action is AssetsBundleActions.End)
        {
            Handle((AssetsBundleActions.End) action, store, state.Nations);
        }
    }
}
