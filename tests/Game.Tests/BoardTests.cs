using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The board (Game screen): its sides, their cells and the player's taps and drags on them.</summary>
public class BoardTests
{
    /// <summary>
    /// Past the tutorial: a wrong pair counts an error and leaves both sides on their group with no element picked; a right
    /// pair shows the Combination screen, whose OK saves the new elements (the counts rise); a double tap shows the details.
    /// </summary>
    [Fact]
    public void AWrongPairResetsTheSidesAndARightPairIsSavedByTheCombinationScreensOk()
    {
        var steps = SceneRun.Steps(SceneRun.Play("click Welcome/Play\nclick Row0\n"
            + "click Left/group_136\nclick Right/group_136\nclick Left/element_182\nclick Right/element_182\nshow\n"
            + "click Right/group_136\nclick Right/group_137\nclick Left/element_183\nclick Right/element_192\nframes 60\nshow\n"
            + "click GreyButton\nclick Left/group_136\nclick Left/element_183 2\nshow\n", SceneRun.AfterTutorial()));
        Assert.Contains("state.CountError = 1", steps[6]);
        Assert.Equal(4, Regex.Matches(steps[7], @"element_18[23]\n").Count);
        Assert.DoesNotContain("Highlight", steps[7]);
        Assert.Contains("Elements \"3/80\"", steps[7]);
        Assert.Contains("      CombinationScreenController\n", steps[13]);
        Assert.Contains("ImageElement <element_197>", steps[13]);
        Assert.Contains("Elements \"5/80\"", steps[17]);
        Assert.Contains("      ElementDetailDialogController\n", steps[17]);
        Assert.Contains("Image <element_183>", steps[17]);
    }

    /// <summary>
    /// The first Play runs the tutorial: an action off its script is held back, its steps show their help, and once it is
    /// done the next start lets every action pass and shows no help.
    /// </summary>
    [Fact]
    public void TheTutorialHoldsBackOffScriptActionsUntilItIsDoneAndKeepsThatDone()
    {
        var folder = SceneRun.FreshFolder();
        var tutorial = SceneRun.Tutorial.Replace("click Left/group_136\nclick Right/group_137", "click Right/group_137\nshow\nclick Left/group_136\nclick Right/group_137");
        var steps = SceneRun.Steps(SceneRun.Play(tutorial, folder));
        Assert.DoesNotContain(" Arrow\n", steps[6]);
        Assert.Contains("Text \"Tap a group on the left.\"", steps[6]);
        steps = SceneRun.Steps(SceneRun.Play("click Welcome/Play\nclick Row0\nclick Right/group_137\nshow\n", folder));
        Assert.Contains(" Arrow\n", steps[4]);
        Assert.DoesNotContain("HelpContainer\n            ", steps[4]);
    }

    /// <summary>The 11th wrong pair in a row asks for an interstitial (none loads here), the 10th and the 12th do not.</summary>
    [Fact]
    public void TheEleventhWrongPairInARowAsksForAnInterstitial()
    {
        var drags = string.Concat(Enumerable.Repeat("drag Left/element_182 Right/element_182\n", 12));
        var steps = SceneRun.Steps(SceneRun.Play("click Welcome/Play\nclick Row0\nclick Left/group_136\nclick Right/group_136\n" + drags,
            SceneRun.AfterTutorial()));
        Assert.Equal(new[] {15}, Enumerable.Range(0, steps.Length).Where(i => steps[i].Contains("Interstitial failed to load")));
        Assert.Contains("state.CountError = 11", steps[15]);
    }

    /// <summary>
    /// With the duplicate border on, an element whose pair with the other side's element is found already is framed red:
    /// on cells shown after that element was picked, and on cells shown before.
    /// </summary>
    [Fact]
    public void AFoundPairIsFramedRedOnTheOtherSideWhicheverSideShowsFirst()
    {
        RulesTests.Start();
        Game.UnlockCountryIfNeeded(CountryCodes.Ussr);
        Game.SaveRecipe(Game.GetAvailableRecipe(182, 192));
        Game.HintsContainer.RenewalTime(Hints.BorderDuplicate, 60 * 60 * 1000);
        var box = new GameObject("Board").AddComponent<GameBox>();
        box.SetSingleClickAction((pair, side) => box.StartCoroutine(box.SelectIfNeeded(pair, side)));
        box.SetCountry(Game.GetCountryByCode(CountryCodes.Ussr));
        Func<string> border = () =>
        {
            var image = box.transform.FindChild("Right/element_192").GetComponent<ElementCell>().Border;
            return image.gameObject.activeSelf ? image.sprite.name : "none";
        };

        foreach (var cell in new[] {"Left/group_136", "Left/element_182", "Right/group_137"}) PlayerLoop.Command("click Board/" + cell);
        Assert.Equal("BorderSolidRed", border());
        PlayerLoop.Command("click Board/Left/element_183");
        Assert.Equal("none", border());
        PlayerLoop.Command("click Board/Left/element_182");
        Assert.Equal("BorderSolidRed", border());
        Object.Destroy(box.gameObject);
    }
}
