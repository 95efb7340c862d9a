/*
 * Spends one hint and applies it to a random recipe still available in the current country. Group
 * and combination tips serve a Verify built from the recipe's two sides, stripped of their
 * elements for group tips and complete for combination tips, while element tips push the tip
 * element screen for the recipe.
 */
using System;
using UnityEngine;

public class HintsReducer:IReducer<AppState>
{
    public void Handle(HintsActions.Use action, IStore store, GameState state)
    {
        //Выбор рецепта
        var recipes = Game.GetAvailableRecipes(state.Country);
        // Nothing is spent when no recipe is available or the balance is zero or below.
        if (recipes.Count == 0)
        {
            return;
        }

        if (Game.HintsContainer.GetBalance(action.Hint) <= 0)
        {
            return;
        }

        
        
        // The balance drops by one before the switch, so border hints, which serve nothing here,
        // still cost one use.
        Game.HintsContainer.RenewalBalance(action.Hint,-1);
        
        var recipe = recipes.PickRandom();
        switch (action.Hint)
        {
            //Открывает карточку
            case Hints.TipGroup:
            case Hints.AdsTipGroup:
                store.Serve(new GameActions.Verify()
                {
                    Left = Game.CreatePairGroupElement(recipe.a).WithoutElement(),
                    Right = Game.CreatePairGroupElement(recipe.b).WithoutElement()
                });
                break;
            // Открывает комбинацию 
            case Hints.TipCombination:
            case Hints.AdsTipCombination:
                // Unlike the group tip, both sides keep their elements here.
                store.Serve(new GameActions.Verify()
                {
                    Left = Game.CreatePairGroupElement(recipe.a), 
                    Right = Game.CreatePairGroupElement(recipe.b) 
                });
                break;
            case Hints.TipElement:
            case Hints.AdsTipElement:
                store.Serve(new NavigationActions.Push()
                {
                    Target = ScreenTypes.TipElement,
                    Animate = false,
                    Options = new TipElementScreenController.Options()
                    {
                        Recipe = recipe
                    }
                });
                break;
            case Hints.BorderDuplicate:
            case Hints.BorderNoReaction:
            case Hints.BorderFinalElements:
                break;
            default:
                // Hint values outside these cases throw, after the balance has already been
                // reduced.
                throw new ArgumentOutOfRangeException();
        }
                
            
    }

    public void Handle(IAction action, IStore store, AppState state)
    {
        if (action is HintsActions.Use)
        {
            Handle((HintsActions.Use)action,store,state.Game);
        }
    }
}
