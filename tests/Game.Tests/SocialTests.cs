using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ru.cyvomex.tanks.utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Signing in, sharing and the platform's achievements, as the Social reducer serves the store's actions.</summary>
public class SocialTests : IDisposable
{
    class Presented : IReducer<AppState>
    {
        public NavigationActions.Present Last;

        public void Handle(IAction action, IStore store, AppState state)
        {
            if (action is NavigationActions.Present) Last = (NavigationActions.Present)action;
        }
    }

    /// <summary>The store with the Social reducer after the given ones, the game on fresh saves in English, both networks signed out.</summary>
    static void Start(params IReducer<AppState>[] reducers)
    {
        FreshGame();
        UtilLocale.Instance.SetLocale("en");
        Jobs.Init();
        if (GameObject.Find("AudioFxSound") == null) new GameObject("AudioFxSound").AddComponent<AudioFxSound>();
        Flux.Init();
        Flux.StoreCreator(new AppState(), reducers.Concat(new[] {new SocialReducer()}).ToArray(), new IMiddleware[0]);
        SocialService.Logout(SocialNetwork.Vk);
        SocialService.Logout(SocialNetwork.Fb);
    }

    /// <summary>Game keeps its state in statics for the whole test run: it starts again on fresh saves, and is left so.</summary>
    static void FreshGame()
    {
        Environment.SetEnvironmentVariable(Application.DataPathVariable, SceneRun.FreshFolder());
        typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Game).GetField("_isInitilized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Game.Init();
    }

    public void Dispose() { FreshGame(); }

    static string Printed(Action action)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    [Fact]
    public void TheAccountsTogglesSignInAndOutAndTheDialogShowsWhoIsSignedIn()
    {
        Start();
        var dialog = new GameObject("Accounts").AddComponent<AccountsDialogController>();
        dialog.WakeUp(null);
        dialog.DidAppear();
        PlayerLoop.Frames(1);
        var accounts = dialog.GetChild<Accounts>();
        Func<(bool, bool, bool, bool)> shown = () => (SocialService.IsLoggedIn(SocialNetwork.Vk), accounts.VkButton.GetComponent<Toggle>().isOn,
            SocialService.IsLoggedIn(SocialNetwork.Fb), accounts.FbButton.GetComponent<Toggle>().isOn);

        PlayerLoop.Command("click Accounts/FbButton");
        Assert.Equal((false, false, true, true), shown());
        PlayerLoop.Command("click Accounts/VkButton");
        PlayerLoop.Command("click Accounts/FbButton");
        Assert.Equal((true, true, false, false), shown());
        // Signed out elsewhere: the next state change shows it.
        SocialService.Logout(SocialNetwork.Vk);
        Flux.Main.Dispatch(new SocialActions.Logout {Network = SocialNetwork.Fb});
        Assert.Equal((false, false, false, false), shown());
        dialog.WillDisappear();
        Object.Destroy(dialog.gameObject);
    }

    [Fact]
    public void ShareOnACombinationPostsItsFirstResultOnTheChosenNetworkSigningInFirst()
    {
        var presented = new Presented();
        Start(presented);
        var combination = new GameObject("Combination").AddComponent<CombinationScreenController>();
        combination.WakeUp(new CombinationScreenController.Options {Recipe = Game.GetAvailableRecipe(182, 192)});
        PlayerLoop.Frames(1);
        PlayerLoop.Command("click Combination/Wrapper/BorderButtonToolbar/GreenButton");
        Assert.Equal(DialogTypes.Share, presented.Last.Target);
        var share = new GameObject("Share").AddComponent<ShareDialogController>();
        share.WakeUp(presented.Last.Options);

        var vk = Printed(() => PlayerLoop.Command("click Share/Wrapper/Body/Share/Vk"));
        Assert.Contains("VK post: B-3 gun \n\n A better gun | http://game.example | http://cdn.example/ta/elements/vk/element_183.png", vk);
        var fb = Printed(() => PlayerLoop.Command("click Share/Wrapper/Body/Share/Fb"));
        Assert.Contains("Facebook post: B-3 gun | B-3 gun | A better gun | http://game.example/ | http://cdn.example/ta/elements/fb/element_183.png", fb);
        Assert.True(SocialService.IsLoggedIn(SocialNetwork.Vk) && SocialService.IsLoggedIn(SocialNetwork.Fb));
        Object.Destroy(combination.gameObject);
        Object.Destroy(share.gameObject);
    }

    [Fact]
    public void OnceSignedInUnlockedAchievementsAndTheOpenedCountReachThePlatform()
    {
        Start(new AchievementReducer());
        var achievement = Game.AchievementsSet.GetAllAchievements().First(a => a.id == 4);
        var printed = Printed(() =>
        {
            Flux.Main.Dispatch(new NotifyActions.Ready());
            Flux.Main.Dispatch(new AchievementActions.Unlock {Achievement = achievement});
            Flux.Main.Dispatch(new GameActions.Commit {Recipe = Game.GetAvailableRecipe(182, 192)});
            Flux.Main.Dispatch(new SocialActions.ShowAchievements(), new SocialActions.ShowLeaderboard());
        });
        Assert.Contains("Social: report GPGS_ACHIEVEMENT_NOVICE_DESIGNER_ID 100", printed);
        Assert.Contains("Social: report GPGS_LEADERBOARD_OPENED_ELEMENTS_ID " + Game.GetCountOpenedElements(), printed);
        Assert.Contains("Social: achievements UI", printed);
        Assert.Contains("Social: leaderboard UI", printed);
    }
}
