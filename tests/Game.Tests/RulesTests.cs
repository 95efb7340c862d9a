/*
 * Tests run the game's rules, saves and services together, each after Start restarts the core on a
 * save folder as a new launch would. Start points the save location at the folder through an
 * environment variable, clears the static PlayerPrefs values and Game's initialized flag by
 * reflection, then initializes Flux, Jobs, the bundle manager, the store and Game in that order. A
 * test that calls Start twice on one folder checks what a restart keeps, and one that writes
 * old-format data before the first Start checks the conversion. Listeners attached to AppDelegate
 * events are always detached in finally blocks, since those events are static and shared with
 * later tests. FluxTests checks the order in which the store runs middlewares, reducers and
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's data, rules and saves, through Game and the services as the program joins them, each on a fresh save folder.
/// </summary>
public class RulesTests
{
    /// <summary>
    /// Starts the game's core as StartGame does (Flux, Jobs, the bundle manager, the store, Game.Init) on the saves in folder
    /// (a fresh one when null), as a new run of the program would. Game and the PlayerPrefs stand-in keep their state in statics
    /// for the whole test run, so Game's "initialized" flag and the PlayerPrefs read from the file are cleared first.
    /// </summary>
    internal static void Start(string folder = null)
    {
        UseSaves(folder ?? SceneRun.FreshFolder());
        // Without this reset Game.Init would see the flag left by an earlier test and skip loading
        // the new folder.
        typeof(Game).GetField("_isInitilized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Flux.Init();
        Jobs.Init();
        AssetBundleManager.Init();
        // No reducers, only DebuggerMiddleware, on a MetrikaState.
        Flux.StoreCreator<IState>(new MetrikaState(), new IReducer<IState>[0], new IMiddleware[] {new DebuggerMiddleware()});
        Game.Init();
    }

    static void UseSaves(string folder)
    {
        // Must come before Game.Init, which reads the saves from the location this variable names.
        Environment.SetEnvironmentVariable(Application.DataPathVariable, folder);
        // Setting values to null makes PlayerPrefs read the file of the new folder again instead
        // of keeping the previous test's values.
        typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    static int[] Opened(int countryId)
    {
        // Sorted so the comparisons do not depend on the order Game returns the elements in.
        return Game.GetOpenedElementsByCountryId(countryId).Select(e => e.id).OrderBy(id => id).ToArray();
    }

    static int[] Balances()
    {
        // Always in the order group, element, combination hints.
        return new[] {Hints.TipGroup, Hints.TipElement, Hints.TipCombination}.Select(Game.HintsContainer.GetBalance).ToArray();
    }

    [Fact]
    public void ARightPairFindsItsRecipeWhoseResultsOpenAndAWrongPairFindsNone()
    {
        Start();
        Game.UnlockCountryIfNeeded(CountryCodes.Ussr);
        // Unlocking the nation opens its two starting elements, 182 and 192.
        Assert.Equal(new[] {182, 192}, Opened(130));
        // An element paired with itself has no recipe here.
        Assert.Null(Game.GetAvailableRecipe(182, 182));

        var pair = Game.CreatePairGroupElement(192);
        // The recipe is looked up from the Element of each pair wrapper, not from the raw ids.
        var recipe = Game.GetAvailableRecipe(Game.CreatePairGroupElement(182).Element, pair.Element);
        Assert.Equal(new[] {183}, recipe.results);
        Game.SaveRecipe(recipe);
        Assert.Equal(new[] {182, 183, 192}, Opened(130));
        // IsOpenedRecipe answers true with the ids in the other order too.
        Assert.True(Game.IsOpenedRecipe(192, 182));

        // The other order is the same recipe; this one makes two elements, and of those only 198 leads on.
        Assert.Same(Game.GetAvailableRecipe(183, 192), Game.GetAvailableRecipe(192, 183));
        Game.SaveRecipe(Game.GetAvailableRecipe(192, 183));
        Assert.Equal(new[] {182, 183, 192, 197, 198}, Opened(130));
        Assert.Equal(2, Game.GetCountOpenedGroups(130));
        // The results listed are sorted by their first id: 144, 145 and 146.
        Assert.Equal(new[] {144, 145, 146}, Game.GetAvailableRecipes(Game.GetCountryByCode(CountryCodes.Ussr)).Select(r => r.results[0]).OrderBy(id => id));
    }

    [Fact]
    public void NationsAreOpenForSaleClosedOrToDownloadAndFreeUnlocksRaiseTheDiscountCount()
    {
        Start();
        var ussr = Game.GetCountryByCode(CountryCodes.Ussr);
        var germany = Game.GetCountryByCode(CountryCodes.Germany);
        var france = Game.GetCountryByCode(CountryCodes.France);
        Assert.Equal(CountryIAPState.NoPurchasable, Game.GetCountryIapState(ussr.id));
        Assert.Equal(CountryLockableState.Unlock, Game.GetCountryLockableState(ussr.id));
        Assert.Equal(CountryIAPState.NeedPurchase, Game.GetCountryIapState(germany.id));
        Assert.Equal(CountryLockableState.Unlock, Game.GetCountryLockableState(germany.id));
        Assert.Equal(CountryLockableState.Lock, Game.GetCountryLockableState(france.id));

        // A bundle is to download until it has been downloaded once; a missing bundle file fails.
        Assert.Equal(CountryReadyState.NeedDownload, Game.GetCountryReadyState(ussr.id));
        var tasks = new[] {BundleTask.Create(ussr), BundleTask.Create(france)};
        foreach (var task in tasks) AssetBundleManager.Main.AddTask(task);
        // A newly made task for the same nation counts as current, so the match is not by
        // reference alone.
        Assert.True(AssetBundleManager.Main.IsCurrentTask(BundleTask.Create(ussr)));
        // Three frames are enough for both tasks to finish: the USSR bundle succeeds and the
        // France one ends with an error.
        PlayerLoop.Frames(3);
        Assert.Equal(new[] {true, true}, new[] {tasks[0].IsSuccess, tasks[1].HasError});
        Assert.Equal(CountryReadyState.Ready, Game.GetCountryReadyState(ussr.id));

        // Each opened nation that was not bought in the store asks 75 more elements before the next one is free.
        Game.UnlockCountryIfNeeded(CountryCodes.Ussr);
        // The USSR unlock was free, so 75 elements are needed for the next one.
        Assert.Equal(75, Game.GetCountElementsForDiscount());
        Assert.Equal(PaymentMethods.Store, Claim.Create(germany).Payment);
        Game.PurchasesContainer.AddPurchase(Rewards.UsaUnlock.GetStoreId(), PaymentProvider.Store);
        Game.UnlockCountryIfNeeded(CountryCodes.Usa);
        // The USA was bought through the store provider, so the count stays at 75.
        Assert.Equal(75, Game.GetCountElementsForDiscount());
        Game.PurchasesContainer.AddPurchase(Rewards.GermanyUnlock.GetStoreId(), PaymentProvider.System);
        Game.UnlockCountryIfNeeded(CountryCodes.Germany);
        // A Germany purchase through the System provider is not a store purchase, so the count
        // rises by another 75 to 150.
        Assert.Equal(150, Game.GetCountElementsForDiscount());
        Assert.Equal(CountryIAPState.Bought, Game.GetCountryIapState(germany.id));
        Assert.Equal(new[] {892, 928}, Opened(germany.id));
    }

    [Fact]
    public void BordersShowFinalElementsAndWhetherAPartnerIsFound()
    {
        Start();
        Game.UnlockCountryIfNeeded(CountryCodes.Ussr);
        Assert.Equal(ElementBorderType.Empty, Game.GetBorderForElement(182));
        // Durations are in milliseconds: 60×60×1000 = 3,600,000, one hour, during which the
        // borders show.
        Game.HintsContainer.RenewalTime(Hints.BorderFinalElements, 60 * 60 * 1000);
        Game.HintsContainer.RenewalTime(Hints.BorderNoReaction, 60 * 60 * 1000);
        Assert.Equal(ElementBorderType.SolidYellow, Game.GetBorderForElement(197));
        Assert.Equal(ElementBorderType.DashedRed, Game.GetBorderForElement(182));
        Assert.Equal(ElementBorderType.DashedGreen, Game.GetBorderForElement(892));
    }

    [Fact]
    public void HintsAreSpentOnRecipesNotFoundYetAndToppedUpWithACooldown()
    {
        Start();
        Game.UnlockCountryIfNeeded(CountryCodes.Ussr);
        var ussr = Game.GetCountryByCode(CountryCodes.Ussr);
        // Only one recipe is still unfound at this point, so PickRandom has a single choice.
        Assert.Equal(new[] {183}, Game.GetAvailableRecipes(ussr).PickRandom().results);
        Game.HintsContainer.RenewalBalance(Hints.TipCombination, -1);
        // Each balance starts at 3; taking one combination hint gives 3, 3, 2.
        Assert.Equal(new[] {3, 3, 2}, Balances());

        Game.HintsContainer.RenewalBalance(Hints.AdsTipGroup, 1);
        Game.HintsContainer.RenewalCooldown(Hints.AdsTipGroup, 60 * 60 * 1000);
        Assert.Equal(1, Game.HintsContainer.GetBalance(Hints.AdsTipGroup));
        Assert.True(Game.HintsContainer.IsInCooldown(Hints.AdsTipGroup));
        // The one-hour cooldown ends later than 59 minutes from now; a kind with no cooldown gives
        // null.
        Assert.True(Game.HintsContainer.GetCooldownAsDateTime(Hints.AdsTipGroup) > DateTime.UtcNow.AddMinutes(59));
        Assert.Null(Game.HintsContainer.GetCooldownAsDateTime(Hints.AdsTipElement));
    }

    [Fact]
    public void AnAchievementUnlocksWhenAFindMakesItsConditionTrue()
    {
        Start();
        Game.UnlockCountryIfNeeded(CountryCodes.Ussr);
        var unlocked = new List<int>();
        // As the program does on an unlock, the achievement is saved, so it is not evaluated again.
        ApplicationProcessAchievement listener = a =>
        {
            unlocked.Add(a.id);
            // Saving here keeps achievement 2 from being reported again by the second evaluation.
            Game.SaveUnlockAchievement(a);
        };
        AppDelegate.OnApplicationProcessAchievement += listener;
        try
        {
            var recipe = Game.GetAvailableRecipe(182, 192);
            Game.AchievementsManager.Evaluate(recipe);
            // The unlock reaches the listener only after a frame has run.
            PlayerLoop.Frames(1);
            Assert.Equal(new[] {2}, unlocked);

            Game.SaveRecipe(recipe);
            Game.AchievementsManager.Evaluate(recipe);
            PlayerLoop.Frames(1);
            // Once the recipe is saved, the same evaluation also unlocks achievement 1, and 2 is
            // not repeated.
            Assert.Equal(new[] {2, 1}, unlocked);
        }
        finally
        {
            AppDelegate.OnApplicationProcessAchievement -= listener;
        }
    }

    [Fact]
    public void AFirstLaunchGetsTheStarterPackAndProgressIsKeptAcrossARestart()
    {
        var folder = SceneRun.FreshFolder();
        Start(folder);
        // A first launch on an empty folder starts every hint balance at 3.
        Assert.Equal(new[] {3, 3, 3}, Balances());
        Game.UnlockCountryIfNeeded(CountryCodes.Ussr);
        Game.SaveRecipe(Game.GetAvailableRecipe(182, 192));
        Game.HintsContainer.RenewalBalance(Hints.TipGroup, -1);
        Game.Settings.Music = false;
        Game.SaveUnlockAchievement(Game.AchievementsSet.GetAllAchievements()[0]);
        Game.PurchasesContainer.AddPurchase(Rewards.GermanyUnlock.GetStoreId(), PaymentProvider.Store);
        // Going to the background writes everything to the folder, which the second Start reads
        // back.
        AppDelegate.ApplicationWillEnterBackground();

        Start(folder);
        Assert.Equal(new[] {182, 183, 192}, Opened(130));
        // The spent group hint stays spent; the restart does not top the balances up again.
        Assert.Equal(new[] {2, 3, 3}, Balances());
        Assert.False(Game.Settings.Music);
        Assert.True(Game.IsUnlockableAchievement(1));
        Assert.Equal(CountryIAPState.Bought, Game.GetCountryIapStateByCode(CountryCodes.Germany));
    }

    [Fact]
    public void AnOlderVersionsSaveIsConvertedOnTheFirstLaunch()
    {
        var folder = SceneRun.FreshFolder();
        // Only the save location is set; Start is not run yet, so the old data is written into an
        // empty folder before Game first loads it.
        UseSaves(folder);
        V1.Data.SetDataV1();
        PlayerPrefs.Save();

        Start(folder);
        Assert.True(Game.IsTutorialCompleted());
        Assert.Equal(new[] {182, 183, 192, 197, 198}, Opened(130));
        Assert.Equal(new[] {892, 928, 979}, Opened(878));
        Assert.Equal(new[] {0, 0, 0}, Balances());
        // After the conversion the old-format data is gone, so it is converted only once.
        Assert.False(V1.Data.HasSaveData());
    }

    [Fact]
    public void PurchasesAndAdsAnswerUnpaidUnlessATestPays()
    {
        Start();
        var answers = new List<string>();
        ApplicationProcessPayment paid = (provider, id) => answers.Add("paid " + provider + " " + id);
        ApplicationProcessPaymentFailed failed = (provider, id, reason, message) => answers.Add("failed " + provider + " " + id);
        AppDelegate.OnApplicationProcessPayment += paid;
        AppDelegate.OnApplicationProcessPaymentFailed += failed;
        try
        {
            Game.IapManager.InitiatePurchase("tip.group.pack");
            // Makes the next purchase of this id succeed; the earlier tip.group.pack purchase
            // stays unpaid.
            UnityEngine.Purchasing.StandInStore.PayNext("nation.germany.unlock");
            Game.IapManager.InitiatePurchase("nation.germany.unlock");
            // No video is loaded, so this answers false, yet a failure for tip.group.item is still
            // reported.
            Assert.False(Game.AdsManager.InitiateVideo("tip.group.item"));
            AppodealAds.Unity.Api.Appodeal.StandInLoad(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
            Assert.True(Game.AdsManager.InitiateVideo("tip.element.item"));
            // Nothing is answered until a frame runs; then the ad answers come before the store
            // answers.
            Assert.Empty(answers);
            PlayerLoop.Frames(1);
            Assert.Equal(new[]
            {
                "failed Ads tip.group.item", "paid Ads tip.element.item", "failed Store tip.group.pack", "paid Store nation.germany.unlock"
            }, answers);

            // The video plays with the SDK's calls held back, then the player closes it before its end.
            answers.Clear();
            // Clearing the callbacks keeps the SDK from answering, so the close call below is the
            // only answer.
            AppodealAds.Unity.Api.Appodeal.setRewardedVideoCallbacks(null);
            AppodealAds.Unity.Api.Appodeal.StandInLoad(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
            Assert.True(Game.AdsManager.InitiateVideo("tip.element.item"));
            // Closing with false counts as not watched to the end and is answered as a failure.
            Game.AdsManager.onRewardedVideoClosed(false);
            PlayerLoop.Frames(1);
            Assert.Equal(new[] {"failed Ads tip.element.item"}, answers);
        }
        finally
        {
            // Gives the callbacks back to the AdsManager for the tests that follow.
            AppodealAds.Unity.Api.Appodeal.setRewardedVideoCallbacks(Game.AdsManager);
            AppDelegate.OnApplicationProcessPayment -= paid;
            AppDelegate.OnApplicationProcessPaymentFailed -= failed;
        }
    }
}

/// <summary>
/// The store the game's actions go through.
/// </summary>
public class FluxTests
{
    class Recorder : IMiddleware, IReducer<IState>
    {
        public readonly List<string> Log = new List<string>();
        public readonly List<IAction> Seen = new List<IAction>();

        /// <summary>Renewal is held back; a ShowVideo reaching the reducers dispatches a ShowInterstitial from inside.</summary>
        public bool Handle(IAction action)
        {
            Seen.Add(action);
            Log.Add("middleware");
            // Returning false stops Renewal before the reducers and the subscribers.
            return !(action is HintsActions.Renewal);
        }

        public void Handle(IAction action, IStore store, IState state)
        {
            Log.Add(action.GetType().Name);
            // A dispatch from inside a reducer, to show where nested actions run.
            if (action is AdvertismentActions.ShowVideo) Flux.Main.Dispatch(new AdvertismentActions.ShowInterstitial());
        }
    }

    [Fact]
    public void DispatchRunsMiddlewaresThenReducersThenSubscribersAndServeOnlyReducers()
    {
        var recorder = new Recorder();
        Flux.Init();
        Flux.StoreCreator<IState>(new MetrikaState(), new IReducer<IState>[] {recorder}, new IMiddleware[] {recorder});
        NotifyDispatch subscriber = state => recorder.Log.Add("notified");
        Flux.Main.AddSubscribe(the_delegate: subscriber);

        Flux.Main.Dispatch(new HintsActions.Use(), new AdvertismentActions.ShowVideo());
        // Two actions make one middleware call; each goes to the reducers in turn; the nested
        // ShowInterstitial passes middleware and reducer before any subscriber; then both
        // dispatches notify.
        Assert.Equal(new[] {"middleware", "Use", "ShowVideo", "middleware", "ShowInterstitial", "notified", "notified"}, recorder.Log);
        // The middleware received one complex action equal to a newly made one holding the same
        // two actions.
        Assert.Equal(FluxUtils.CreateComplexActions(new HintsActions.Use(), new AdvertismentActions.ShowVideo()), recorder.Seen[0]);

        recorder.Log.Clear();
        Flux.Main.Dispatch(new HintsActions.Renewal());
        Flux.Main.Serve(new HintsActions.Use());
        Flux.Main.RmSubscribe(the_delegate: subscriber);
        Flux.Main.Dispatch(new HintsActions.Use());
        // The blocked Renewal logs only middleware, Serve logs only the reducer without notifying,
        // and after RmSubscribe no notice is logged.
        Assert.Equal(new[] {"middleware", "Use", "middleware", "Use"}, recorder.Log);
    }
}
