/*
 * Keeps the game state for the current pairing. A Select becomes a Verify with only the chosen
 * side filled; Verify merges that side into the state, marks the selection complete when both
 * sides are, and looks up a recipe, counting misses in CountError. Commit saves the recipe and
 * Play switches country, and both clear the selection back to empty pairs.
 */
using System;
using System.Linq;

public class GameReducer:IReducer<AppState>
{
    public void Handle(GameActions.Select action, IStore store, GameState state)
    {
        switch (action.Side)
        {
            case Side.Left:
                store.Serve(new GameActions.Verify()
                {
                    Left = action.Pair
                });
                break;
            case Side.Right:
                store.Serve(new GameActions.Verify()
                {
                    Right = action.Pair
                });
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public void Handle(GameActions.Verify action, GameState state)
    {

        // A null side in the action keeps the side already in the state, so picking left then
        // right builds one full pair across two Verify actions.
        if (action.Left != null)
        {
            state.Left = action.Left;
        }

        if (action.Right != null)
        {
            state.Right = action.Right;
        }

        state.IsComplete = state.Left.IsComplete && state.Right.IsComplete;
        
        if(state.IsComplete)
            state.Recipe = Game.GetAvailableRecipe(state.Left.Element,state.Right.Element);

        // The inner if/else runs only for a complete pair: a miss adds one and a hit resets to
        // zero, so two wrong pairs in a row give 2 and a correct one brings it back to 0.
        if(state.IsComplete)
        if (state.Recipe == null)
        {
            state.CountError ++;
        }
        else
        {
            state.CountError = 0;
        }



    }

    public void Handle(GameActions.Commit action, GameState state)
    {
        Game.SaveRecipe(action.Recipe);
        state.Recipe = null;
        state.CountError = 0;
        state.IsComplete = false;
        state.Left = PairGroupElement.Empty;
        state.Right = PairGroupElement.Empty;

    }

    public void Handle(NationActions.Play action, GameState state)
    {
        state.Country = action.Country;
        state.IsComplete = false;
        state.Recipe = null;
        state.CountError = 0;
        state.Left = PairGroupElement.Empty;
        state.Right = PairGroupElement.Empty;
    }

    public void Handle(IAction action, IStore store, AppState state)
    {
        if (action is GameActions.Select)
        {
            Handle((GameActions.Select) action, store, state.Game);
        }

        if (action is GameActions.Verify)
        {
            Handle((GameActions.Verify) action, state.Game);
        }

        if (action is GameActions.Commit)
        {
            Handle((GameActions.Commit) action, state.Game);
        }
        if (action is NationActions.Play)
        {
            Handle((NationActions.Play) action, state.Game);
        }

    }
}
