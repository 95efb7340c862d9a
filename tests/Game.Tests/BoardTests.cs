using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The board (Game screen): its sides, their cells and the player's taps and drags on them.</summary>
public class BoardTests
{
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
            var image = box.transform.Find("Right/element_192").GetComponent<ElementCell>().Border;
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
