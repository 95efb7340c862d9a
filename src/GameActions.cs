/*
 * Actions of the pairing game: a user picks one side's pair, which becomes a system Verify with
 * that side filled, and Commit carries a recipe to save.
 */
using UnityEngine;

public class GameActions
{

    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.User)]
    public struct Select:IAction
    {
        public PairGroupElement Pair;
        public Side Side;
    }

    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct Verify : IAction
    {
        public PairGroupElement Left;
        public PairGroupElement Right;
    }

    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct Commit : IAction
    {
        public Recipe Recipe;
    }
}
