/*
 * Each test plays a script of newline-separated commands (click by object path, show, drag one row
 * to another) through SceneRun on a save folder past the tutorial, and matches the output of
 * chosen steps as text. Show prints the screen tree with labels in quotes, button and toggle
 * states in brackets and images in angle brackets, so the patterns follow indentation and child
 * order. A clicked button that dispatches an action prints that action, for example
 * NationActions+Play. The settings test plays twice on one folder to check what is kept.
 */
using Xunit;

/// <summary>The jobs of the screens and dialogs past the tutorial, through the Scene program.</summary>
public class ScreensTests
{
    static string[] Play(string commands, string folder = null)
    {
        // The steps are indexed so that step i is the output of the i-th command counted from 1:
        // for "click Welcome/Play, show, click Row0, show" the first show is steps[2] and the
        // click is steps[3].
        return SceneRun.Steps(SceneRun.Play(commands, folder ?? SceneRun.AfterTutorial()));
    }

    [Fact]
    public void TheNationsScreenShowsEachNationsStateAndPlayOpensTheBoard()
    {
        var steps = Play("click Welcome/Play\nshow\nclick Row0\nshow\n");
        Assert.Matches("Statistics \"<b>3/80</b> elements\"\n *Caption \"USSR\"\n(.*\n){2} *Accessory\n *Open\n", steps[2]);
        Assert.Matches("Caption \"Germany\"\n(.*\n){2} *Accessory\n *Purchase\n", steps[2]);
        Assert.Matches("Caption \"France\"\n(.*\n){2} *Stampsoon\n", steps[2]);
        Assert.Contains("NationActions+Play", steps[3]);
        // After Play the board screen shows group_136 at the left of the box.
        Assert.Matches("PadScreenController\n.*\n.*\n *GameBox\n *Left\n *group_136\n", steps[4]);
    }

    [Fact]
    public void TheHintsDialogShowsTheBalancesUsesAHintAndAsksTheStoreToBuy()
    {
        var steps = Play("click Welcome/Play\nclick Row0\nclick Tips\nshow\nclick TipElement/Use\nshow\nclick GreenButton\nclick Tips\nclick TipGroup/Buy\nclick GreyButton\nshow\n");
        // The combination balance shows 2 while the element one still shows 3.
        Assert.Matches("TipElement\n(.*\n){3} *Badge \"3\"\n *Use \\[button\\]\n *Buy \\[button\\]\n", steps[4]);
        Assert.Matches("TipCombination\n(.*\n){3} *Badge \"2\"\n", steps[4]);
        Assert.Matches("TipElementScreenController\n(.*\n)* *ImageElement <element_", steps[6]);
        Assert.Contains("Purchase failed.", steps[10]);
        Assert.Contains("Message \"The purchase did not go through.\"", steps[11]);
    }

    [Fact]
    public void TheStoreListsItemsByCategoryAndABuyIsConfirmedThenAnsweredUnpaid()
    {
        // The drag of Row12 onto Row0 scrolls the list down to the Nations category.
        var steps = Play("click Welcome/Play\nclick Row0\nclick Store\nshow\nclick Row1/Buy\nshow\nclick GreyButton\nshow\ndrag Row12 Row0\nshow\n");
        Assert.Matches("Row0\n *Title \"Hints\"\n *Row1\n(.*\n){2} *Brief \"Hints that show a useful element\"\n *Buy \\[button\\]\n *Label \"XXX₽\"", steps[4]);
        Assert.Matches("Title \"Element hint\"\n.*\n *Buy \\[button off\\]\n *Label \"Not available\"", steps[4]);
        Assert.Matches("ConfirmPurchase\n *Header \"Buy it\\?\"\n(.*\n) *Title \"Element hints\"", steps[6]);
        Assert.Contains("Message \"The purchase did not go through.\"", steps[8]);
        Assert.Matches("Title \"Nations\"\n *Row19\n(.*\n) *Title \"Germany\"", steps[10]);
    }

    [Fact]
    public void APaidNationAsksToBuyWithTheNoteOnAFreeUnlockAndTheStoreAnswersUnpaid()
    {
        var steps = Play("click Welcome/Play\nclick Row1\nshow\nclick ButtonToolbar/GreenButton\nshow\n");
        Assert.Contains("NationActions+Purchase", steps[2]);
        // Three elements are opened of the 75 that would make the nation free.
        Assert.Matches("ConfirmPurchaseNation\n(.*\n){3} *Note \"You have 3 of the 75 elements that make it free.\"\n", steps[3]);
        Assert.Contains("Message \"The purchase did not go through.\"", steps[5]);
    }

    [Fact]
    public void TheBookListsFoundElementsByLetterAndFindsByDayAndAnElementOpensItsDetails()
    {
        var steps = Play("click Welcome/Play\nclick Row0\nclick Book\nshow\nclick GlossaryTable/Content/Row0\nshow\nclick content/T\nclick Row5\nshow\n"
            + "click GreyButton\nclick @screen.glossary.menu.history\nshow\nclick Row1/First/ElementC\nshow\n");
        Assert.Matches("Row0\n *Label \"B\"\n *Row1\n *Caption \"B-3 gun\"\n(.*\n)* *Row4\n *Label \"T\"\n *Row5\n *Caption \"Tools\"", steps[4]);
        Assert.Matches("Alphabet\n(.*\n)* *B \\[button\\]\n *Label \"B\"\n *C \\[button off\\]", steps[6]);
        Assert.Contains("Description \"Tools for work on the tank.\"", steps[9]);
        // The history view groups the finds by day, with the 182 and 192 pair giving 183 under
        // Today.
        Assert.Matches("Row0\n *Label \"Today\"\n *Row1\n *First\n(.*\n){3} *ImageA <element_182>\n *ImageB <element_192>\n *ImageC <element_183>", steps[12]);
        Assert.Contains("Description \"A stronger gun built from the first one.\"", steps[14]);
    }

    [Fact]
    public void RulesLeadToTheHintsHelpWhichLeadsToTheStore()
    {
        var steps = Play("click Welcome/Play\nclick Rules\nshow\nclick Next\nshow\nclick Store\nshow\n");
        Assert.Matches("RulesScreenController\n(.*\n){2} *RulesTable\n(.*\n){4} *Label \"Rules\"\n *Next \\[button\\]", steps[3]);
        Assert.Matches("DescribeTipsScreenController\n(.*\n){2} *TipsTable\n *NavigationBar\n *Back \\[button\\]\n(.*\n){2} *Label \"Hints\"\n *Store", steps[5]);
        Assert.Contains("      StoreScreenController\n", steps[7]);
    }

    [Fact]
    public void TheAchievementsScreenListsTheUnlockedOnesWithTheirDetailsAndTheGameCenter()
    {
        var steps = Play("click Welcome/Play\nclick Achievements\nshow\nclick Row1\nshow\nclick GreyButton\nclick GameCenter\nclick Leaderboard\n");
        Assert.Contains("Text \"Achievements 2/4\"", steps[3]);
        Assert.Matches("AchievementDetail\n *Image <achievement.1>\n *Description \"Make the B-3 gun.\"", steps[5]);
        Assert.Contains("Social: achievements UI", steps[7]);
        Assert.Contains("Social: leaderboard UI", steps[8]);
    }

    [Fact]
    public void SettingsSwitchMusicAndLanguageAndKeepThem()
    {
        var folder = SceneRun.AfterTutorial();
        // The same folder is played again below, so the second run reads back the music and
        // language settings.
        var steps = Play("click Welcome/Settings\nclick Music\nclick Language\nshow\n", folder);
        Assert.Contains("SettingsActions+Music", steps[2]);
        Assert.Matches("Settings\n *Language \\[button\\] <setting_language_ru>\n *Music \\[toggle off\\]\n *Sound \\[toggle on\\]\n(.*\n){2} *Label \"Настройки\"", steps[4]);
        steps = Play("click Welcome/Settings\nshow\nclick Accounts\nshow\n", folder);
        // In the second run Music is still off and the labels are still in Russian.
        Assert.Matches("Music \\[toggle off\\]\n(.*\n){3} *Label \"Настройки\"", steps[2]);
        Assert.Contains("AccountsDialogController", steps[4]);
    }
}
