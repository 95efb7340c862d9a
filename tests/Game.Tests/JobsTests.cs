using System.Collections.Generic;
using System.IO;
using AppodealAds.Unity.Api;
using Xunit;

/// <summary>The jobs that need more than a few finds: hints spent down to none, a nation freed by finds, an older version's save, the ads' limits.</summary>
public class JobsTests
{
    /// <summary>
    /// A group hint shows the groups of a pair still to find; each combination hint shows a pair, which OK saves; with none
    /// left the Ads offer shows, and no video loads, so an alert says so.
    /// </summary>
    [Fact]
    public void HintsAreSpentDownToTheAdsOfferWhichFindsNoVideo()
    {
        var steps = SceneRun.Steps(SceneRun.Play("click Welcome/Play\nclick Row0\nclick Tips\nclick TipGroup/Use\nshow\n"
            + "click Tips\nclick TipCombination/Use\nframes 200\nshow\nclick GreyButton\nclick Tips\nclick TipCombination/Use\nframes 200\nclick GreyButton\n"
            + "click Tips\nshow\nclick TipCombination/Ads\nshow\n", SceneRun.AfterTutorial()));
        Assert.Matches("group_136\n.*\n.*\n *Arrow\n(.*\n)* *group_137\n.*\n.*\n *Arrow\n", steps[5]);
        Assert.Contains("ImageElement <element_197>", steps[9]);
        Assert.Contains("Elements \"6/80\"", steps[16]);
        Assert.Matches("TipGroup\n(.*\n){3} *Badge \"2\"\n", steps[16]);
        Assert.Matches("TipCombination\n(.*\n){3} *Badge \"0\"\n *Use \\[button off\\]\n *Buy \\[button\\]\n *Ads \\[button\\]\n", steps[16]);
        Assert.Contains("Message \"No video right now. Try later.\"", steps[18]);
    }

    /// <summary>
    /// Once 75 elements are found (the debug script TestOpenUssr opens all 80 of the USSR's), a paid nation's dialog offers it
    /// free; taking it unlocks the nation: its bundle downloads and its board opens on its basic elements.
    /// </summary>
    [Fact]
    public void EnoughFindsUnlockAPaidNationFree()
    {
        var steps = SceneRun.Steps(SceneRun.Play("add TestOpenUssr\nclick Welcome/Play\nclick Row1\nshow\nclick ButtonToolbar/GreenButton\n"
            + "click Row1\nclick Row1\nshow\n", SceneRun.AfterTutorial()));
        Assert.Contains("Statistics \"<b>80/80</b> elements\"", steps[4]);
        Assert.Matches("Note \"You have 80 of the 75 elements that make it free.\"\n *ButtonToolbar\n *GreenButton \\[button\\]\n *Label \"Free\"", steps[4]);
        Assert.Contains("NationActions+Play", steps[7]);
        Assert.Matches("GameBox\n *Left\n *group_888\n(.*\n){2} *group_920\n", steps[8]);
    }

    /// <summary>
    /// A first start on an older version's save converts its finds, purchases and tutorial flag, then removes its keys.
    /// </summary>
    [Fact]
    public void AFirstStartConvertsAnOlderVersionsSave()
    {
        var folder = SceneRun.FreshFolder();
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), "{\"Ints\":{\"tutorialCompleted\":1},\"Strings\":{"
            + "\"storeData\":\"{\\\"nation.germany.unlock\\\":1}\",\"openedElements\":\"[{\\\"id\\\":130,\\\"groups\\\":[{\\\"id\\\":136,\\\"el\\\":[{\\\"id\\\":183}]}]}]\"}}");
        var steps = SceneRun.Steps(SceneRun.Play("click Welcome/Play\nshow\nquit\n", folder, "ru_RU.UTF-8"));
        Assert.Matches("Statistics \"<b>3/80</b> .*\n *Caption \"СССР\"(.*\n)* *Caption \"Германия\"\n(.*\n){2} *Accessory\n *Download\n", steps[2]);
        var saves = File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json"));
        Assert.Contains("\\\"IsTutorialCompleted\\\":true", saves);
        Assert.DoesNotContain("openedElements", saves);
        Assert.DoesNotContain("storeData", saves);
    }

    /// <summary>
    /// Wrong pairs in a row ask for an interstitial at the 11th, 24th and 37th, and no more than 3 play in a run; once the
    /// no-ads item is owned none is asked for.
    /// </summary>
    [Fact]
    public void WrongPairsAskForAtMostThreeAdsARunUnlessTheNoAdsItemIsOwned()
    {
        RulesTests.Start();
        Game.UnlockCountryIfNeeded(CountryCodes.Ussr);
        var wrong = new GameActions.Verify {Left = Game.CreatePairGroupElement(182), Right = Game.CreatePairGroupElement(182)};
        var right = new GameActions.Verify {Right = Game.CreatePairGroupElement(192)};
        var played = new List<int>();
        for (var run = 0; run < 2; run++)
        {
            Flux.StoreCreator(new AppState {Game = new GameState(), Metrika = new MetrikaState()},
                new IReducer<AppState>[] {new GameReducer(), new AdvertismentReducer()}, new IMiddleware[0]);
            for (var i = 1; i <= 50; i++)
            {
                // A loaded ad stays loaded until one plays.
                Appodeal.StandInLoad(Appodeal.INTERSTITIAL);
                Flux.Main.Dispatch(i == 38 ? right : wrong);
                if (!Appodeal.canShow(Appodeal.INTERSTITIAL)) played.Add(i);
            }
            Game.SetWrongactsAdsDisable();
        }
        Assert.Equal(new[] {11, 24, 37}, played);
    }
}
