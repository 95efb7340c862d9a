/*
 * Tests for the Social reducer that drive it through the Flux store and read what the platform
 * layer prints to the console. Start builds a fresh store before each test: it resets the game,
 * sets English, makes sure one AudioFxSound object exists and signs out of both networks, so any
 * sign-in seen in a test happened inside it. Printed swaps Console.Out to capture posts and
 * reports. The scene tests instead play a command script through SceneRun and check the numbered
 * steps it returns.
 */
using System;
using System.IO;
using System.Linq;
using ru.cyvomex.tanks.utils;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Signing in, sharing and the platform's achievements, as the Social reducer serves the store's actions.</summary>
public class SocialTests : IDisposable
{
    /// <summary>
    /// Records the last Present action the store dispatches, so a test can open the dialog that was
    /// asked for with the same options.
    /// </summary>
    class Presented : IReducer<AppState>
    {
        public NavigationActions.Present Last;

        public void Handle(IAction action, IStore store, AppState state)
        {
            // Other actions are ignored, and Last stays null until a Present arrives.
            if (action is NavigationActions.Present) Last = (NavigationActions.Present)action;
        }
    }

    /// <summary>The store with the Social reducer after the given ones, the game on fresh saves in English, both networks signed out.</summary>
    static void Start(params IReducer<AppState>[] reducers)
    {
        // Saves are reset before the store is built, so every test starts from the same game
        // state.
        RulesTests.Start();
        UtilLocale.Instance.SetLocale("en");
        // The lookup by name creates the object only when it is absent, so repeated Start calls
        // keep a single AudioFxSound.
        if (GameObject.Find("AudioFxSound") == null) new GameObject("AudioFxSound").AddComponent<AudioFxSound>();
        // The extra reducers come first in the array and SocialReducer last, with no middleware.
        Flux.StoreCreator(new AppState(), reducers.Concat(new[] {new SocialReducer()}).ToArray(), new IMiddleware[0]);
        // Both networks are signed out, so the share test can show that posting signs in first.
        SocialService.Logout(SocialNetwork.Vk);
        SocialService.Logout(SocialNetwork.Fb);
    }

    /// <summary>Game keeps its state in statics for the whole test run: it is left on fresh saves.</summary>
    public void Dispose() { RulesTests.Start(); }

    static string Printed(Action action)
    {
        // The old writer is restored in finally, so output printed after a throwing action is not
        // captured.
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    [Fact]
    public void ShareOnACombinationPostsItsFirstResultOnTheChosenNetworkSigningInFirst()
    {
        var presented = new Presented();
        Start(presented);
        var combination = new GameObject("Combination").AddComponent<CombinationScreenController>();
        // The recipe from 182 and 192 gives the B-3 gun, whose images in the expected posts are
        // element_183.
        combination.WakeUp(new CombinationScreenController.Options {Recipe = Game.GetAvailableRecipe(182, 192)});
        // One frame lets the controller build its hierarchy before the click resolves its path.
        PlayerLoop.Frames(1);
        PlayerLoop.Command("click Combination/Wrapper/BorderButtonToolbar/GreenButton");
        Assert.Equal(DialogTypes.Share, presented.Last.Target);
        var share = new GameObject("Share").AddComponent<ShareDialogController>();
        // No navigation reducer is in this store, so the test opens the share dialog itself with
        // the options the combination screen sent.
        share.WakeUp(presented.Last.Options);

        // The VK post joins title and text with blank lines, and the Facebook post repeats the
        // title; each uses its own image folder.
        var vk = Printed(() => PlayerLoop.Command("click Share/Wrapper/Body/Share/Vk"));
        Assert.Contains("VK post: B-3 gun \n\n A better gun | http://game.example | http://cdn.example/ta/elements/vk/element_183.png", vk);
        var fb = Printed(() => PlayerLoop.Command("click Share/Wrapper/Body/Share/Fb"));
        Assert.Contains("Facebook post: B-3 gun | B-3 gun | A better gun | http://game.example/ | http://cdn.example/ta/elements/fb/element_183.png", fb);
        // Both were signed out in Start, so being signed in now shows that sharing signed in
        // first.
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
            // Ready is dispatched before the unlock and the commit, so their reports are checked
            // in a store that has seen Ready.
            Flux.Main.Dispatch(new NotifyActions.Ready());
            Flux.Main.Dispatch(new AchievementActions.Unlock {Achievement = achievement});
            Flux.Main.Dispatch(new GameActions.Commit {Recipe = Game.GetAvailableRecipe(182, 192)});
            // Dispatch takes several actions in one call, here opening both platform screens.
            Flux.Main.Dispatch(new SocialActions.ShowAchievements(), new SocialActions.ShowLeaderboard());
        });
        Assert.Contains("Social: report GPGS_ACHIEVEMENT_NOVICE_DESIGNER_ID 100", printed);
        // The count is read after the commit, so it includes the element that the recipe opened.
        Assert.Contains("Social: report GPGS_LEADERBOARD_OPENED_ELEMENTS_ID " + Game.GetCountOpenedElements(), printed);
        Assert.Contains("Social: achievements UI", printed);
        Assert.Contains("Social: leaderboard UI", printed);
    }

    [Fact]
    public void EachUsaAchievementReachesThePlatformUnderItsOwnId()
    {
        Start();
        var printed = Printed(() =>
        {
            // Works on SocialManager directly, with no store action, unlocking achievements by
            // numeric id.
            SocialManager.Main.Authenticate();
            SocialManager.Main.UnlockAchievement(303);
            SocialManager.Main.UnlockAchievement(306);
        });
        Assert.Contains("Social: report GPGS_ACHIEVEMENT_WOLVERINE_ID 100", printed);
        Assert.Contains("Social: report GPGS_ACHIEVEMENT_WESTERN_FRONT_ID 100", printed);
    }

    [Fact]
    public void TheAccountsTogglesSignInAndOutOfVkAndFacebook()
    {
        // steps[0] is the start-up and steps[n] is the output of the n-th command: step 3 is the
        // VK click, step 5 the second Facebook click and step 8 the final show.
        var steps = SceneRun.Steps(SceneRun.Play("click Welcome/Settings\nclick Accounts\nclick VkButton\nclick FbButton\nclick FbButton\n"
            + "click AccountsDialogController/Wrapper/ButtonToolbar/GreenButton\nclick Accounts\nshow\n", SceneRun.AfterTutorial()));
        Assert.Contains("SocialActions+LoggedIn", steps[3]);
        Assert.Contains("SocialActions+Logout", steps[5]);
        // After Facebook was toggled on and off, only VK stays on when the dialog is reopened.
        Assert.Matches("VkButton \\[toggle on\\]\n *FbButton \\[toggle off\\]", steps[8]);
    }

    [Fact]
    public void ShareOnAnAchievementOrAnElementPostsItOnTheChosenNetwork()
    {
        var steps = SceneRun.Steps(SceneRun.Play("click Welcome/Play\nclick Achievements\nclick Row1\n"
            + "click AchievementDetailDialogController/Wrapper/ButtonToolbar/GreenButton\nclick Share/Vk\n"
            + "click ShareDialogController/Wrapper/ButtonToolbar/GreenButton\nclick AchievementDetailDialogController/Wrapper/ButtonToolbar/GreyButton\n"
            + "click Exit\nclick Row0\nclick Left/group_136\nclick Left/element_183 2\n"
            + "click ElementDetailDialogController/Wrapper/ButtonToolbar/GreenButton\nclick Share/Fb\n", SceneRun.AfterTutorial()));
        // Step 5 is the click on Share/Vk for the achievement in Row1, and step 13 the click on
        // Share/Fb for element 183.
        Assert.Contains("VK post: Gunsmith \n\n Make the B-3 gun. | http://game.example | http://cdn.example/ta/achievements/vk/achievement.1.png", steps[5]);
        Assert.Contains("Facebook post: B-3 gun | B-3 gun | A better gun | http://game.example/ | http://cdn.example/ta/elements/fb/element_183.png", steps[13]);
    }
}
