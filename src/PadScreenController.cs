/*
 * Game screen where the player selects a left and a right pair and sees whether they combine. On
 * load it builds a GameBox whose drop, click and double-click gestures dispatch actions to
 * Flux.Main, then adds a status bar and a navigation bar. Each state change comes back through
 * DidChangeState. That method refreshes the country's group and element counts and animates both
 * selections. When the game is complete it either rejects a wrong pair and clears both elements,
 * or plays the combination and pushes a combination screen, which commits the recipe when it
 * closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PadScreenController : FluxScreenController
{
    public struct Options
    {
        public Country Country;
    }

    public PadScreenController() { }

    public override IEnumerator DidLoad(object options)
    {
        // The options object must be an Options struct; null or any other type throws when it is
        // unboxed.
        return DidLoad((Options)options);
    }

    private IEnumerator DidLoad(Options options)
    {
        // HeadHeight is set before any child is added; other devices keep the inherited value.
        if (Helper.DeviceWithEyebrow())
        {
            HeadHeight = 120f;
        }

        {
            var box = AddChild<GameBox>();

            // A drop selects both sides together, passing the left and right Select actions in a
            // single Dispatch call.
            box.SetDropAction((left, right) =>
                Flux.Main.Dispatch(new GameActions.Select
                {
                    Pair = left,
                    Side = Side.Left
                },
                new GameActions.Select
                {
                    Pair = right,
                    Side = Side.Right
                }));

            // A single click selects only the side that was clicked.
            box.SetSingleClickAction((pair, side) =>
                Flux.Main.Dispatch(new GameActions.Select
                {
                    Pair = pair,
                    Side = side
                }));

            box.SetDoubleClickAction((pair, side) =>
            {
                // A pair without an element has nothing to show, so no detail dialog opens.
                if(pair.Element == null) return;

                Flux.Main.Dispatch(new NavigationActions.Present
                {
                    Animate = true,
                    Target = DialogTypes.ElementDetail,
                    Options = new ElementDetailDialogController.Options
                    {
                        Element = pair.Element
                    }
                });
            });

            // The Book item below reuses the same country from the options.
            box.SetCountry(options.Country);
        }

        {
            // The status bar is inset by the safe-area margin from Helper.SaveAreaRect.
            AddStatusBar<StatusBar>()
                .SetMargin(Helper.SaveAreaRect());
        }

        {
            // Only the Book item is given an explicit action: a Push of the book screen for this
            // country, wrapped by DispatchFunc. The other items are created from their type alone.
            AddNavigatonBar<NavigationBar>()
                .AddItem(BarItem.Create(BarItemType.Exit))
                .AddItem(BarItem.Create(BarItemType.Store))
                .AddItem(BarItem.Create(BarItemType.Tips))
                .AddItem(BarItem.Create(BarItemType.Book, Flux.Main.DispatchFunc(new NavigationActions.Push
                {
                    Animate = true,
                    Target = ScreenTypes.Book,
                    Options = new BookScreenController.Options
                    {
                        Country = options.Country
                    }
                })))
                .AddItem(BarItem.Create(BarItemType.Rules));
        }

        // Runs the base loader only after all children and bars exist.
        yield return base.DidLoad(options);
    }

    public override IEnumerator DidChangeState(AppState state)
    {
        var box = GetChild<GameBox>();

        // With no country in the game state, the counts are skipped and the status bar keeps its
        // previous values.
        if(state.Game.Country != null)
        {
            StatusBar
                .SetGroups(Game.GetCountOpenedGroups(state.Game.Country.id), Game.GetCountGroups(state.Game.Country.id))
                .SetElements(Game.GetCountOpenedElements(state.Game.Country.id), Game.GetCountElements(state.Game.Country.id));
        }

        // Runs the left and right SelectIfNeeded coroutines through StartCoroutineMultiple and
        // waits for it before checking for completion.
        yield return this.StartCoroutineMultiple(box.SelectIfNeeded(state.Game.Left, Side.Left), box.SelectIfNeeded(state.Game.Right, Side.Right));

        if (state.Game.IsComplete)
        {
            var recipe = state.Game.Recipe;
            Debug.Log("PadScreenController: completed state, recipe=" + recipe);

            // A complete pair with no recipe is a failed combination. The box shows the failure,
            // then both sides are re-selected with WithoutElement applied, in one Dispatch call.
            if (recipe == null)
            {
                yield return box.WrongCombination(state.Game.Left, state.Game.Right);

                Flux.Main.Dispatch(new GameActions.Select
                {
                    Pair = state.Game.Left.WithoutElement(),
                    Side = Side.Left
                },
                new GameActions.Select
                {
                    Pair = state.Game.Right.WithoutElement(),
                    Side = Side.Right
                });
            }
            else
            {
                // Hides both bars and plays the combination through one StartCoroutineMultiple
                // call, waiting for all three.
                yield return this.StartCoroutineMultiple(SetStatuBarHiddenAnimated(true), SetNavigationBarHiddenAnimated(true), box.Combination(state.Game.Left, state.Game.Right, state.Game.Recipe));

                // The screen is pushed without animation. OnClose captures the local recipe, so it
                // commits this recipe even if the state changes later, and it dispatches an
                // unanimated Dismiss in the same call.
                yield return NavigationController.PushScreenController(Factory.Create(ScreenTypes.Combination, new CombinationScreenController.Options
                {
                    Recipe = recipe, OnClose = () =>
                    {
                        Flux.Main.Dispatch(new GameActions.Commit
                            {
                                Recipe = recipe
                            },
                            new NavigationActions.Dismiss
                            {
                                Animate = false
                            }
                        );
                    }
                }), false);

                // Runs only after the push coroutine has finished.
                yield return box.HideAll();
            }
        }

        // Reached on every state change, whether the game is incomplete or took either completion
        // branch, so the bars are shown again after a combination hid them.
        SetStatuBarHidden(false);
        SetNavigationBarHidden(false);
    }
}
