/*
 * Produces a scripted sequence of actions that walks through one round. It opens the nations
 * screen, plays the USSR country and selects one group on each side, first without an element and
 * then filled. It then commits their recipe, opens one element's detail, opens the hints dialog
 * and uses a combination tip. The array is built eagerly, so every Game lookup below runs when
 * GetData is called, before any action is dispatched.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TutorialDataSource
{
    /// <summary>
    /// These ids are passed to the Game lookups below. kIdGochkis and kIdTools are the left and
    /// right groups whose recipe is committed.
    /// </summary>
    const int kIdb3 = 183;
    const int kIdTools = 192;
    const int kIdGochkis = 182;

    public static IEnumerable<IAction> GetData()
    {
        var country = Game.GetCountryByCode(CountryCodes.Ussr);
        var pair = Game.CreatePairGroupElement(kIdGochkis).WithoutElement();
        var pairFilled = Game.CreatePairGroupElement(kIdGochkis);
        var pair2 = Game.CreatePairGroupElement(kIdTools).WithoutElement();
        var pair2Filled = Game.CreatePairGroupElement(kIdTools);

        var e = Game.DataSet.GetElementById(kIdb3);
        // The Commit and the Dismiss after it are joined into one entry by
        // FluxUtils.CreateComplexActions, as are the final Dismiss and the hint use.
        return new IAction[] {
            new NavigationActions.Push {Animate = true, Target = ScreenTypes.Nations,},
            new NavigationActions.Push {Animate = true, Target = ScreenTypes.Nations,},
            new NationActions.Play {Country = country},
            new GameActions.Select {Side = Side.Left, Pair = pair},
            new GameActions.Select {Side = Side.Right, Pair = pair2},
            new GameActions.Select {Side = Side.Left, Pair = pairFilled},
            new GameActions.Select {Side = Side.Right, Pair = pair2Filled},
            FluxUtils.CreateComplexActions(
                new GameActions.Commit {Recipe = Game.GetAvailableRecipe(kIdGochkis, kIdTools)},
                new NavigationActions.Dismiss {Animate = false}
            ),
            new GameActions.Select {
                Side = Side.Left,
                Pair = Game.CreatePairGroupElement(kIdb3).WithoutElement(),
            },
            new NavigationActions.Present {Animate = true, Target = DialogTypes.ElementDetail,
                Options = new ElementDetailDialogController.Options
				{
					Element = e
                },
            },
            new NavigationActions.Dismiss {Animate = true},
            new NavigationActions.Present {Animate = true, Target = DialogTypes.Hints},
            FluxUtils.CreateComplexActions(
                new NavigationActions.Dismiss {Animate = false},
                new HintsActions.Use {Hint = Hints.TipCombination}
            ),
		};
    }
}
