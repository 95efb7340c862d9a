using System.Linq;

/// <summary>
/// Helpers for actions that travel together.
/// </summary>
public static class FluxUtils
{
    /// <summary>
    /// Several actions as one; two are equal when their items are equal in order, so a scripted
    /// step matches what Dispatch builds from the same actions.
    /// </summary>
    public class ComplexAction : IAction
    {
        public readonly IAction[] Actions;

        public ComplexAction(IAction[] actions)
        {
            Actions = actions;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ComplexAction;
            return other != null && Actions.SequenceEqual(other.Actions);
        }

        public override int GetHashCode()
        {
            return Actions.Aggregate(17, (hash, action) => hash * 31 + (action == null ? 0 : action.GetHashCode()));
        }

        public override string ToString()
        {
            return "[" + string.Join(", ", Actions.Select(a => a.ToString()).ToArray()) + "]";
        }
    }

    public static IAction CreateComplexActions(params IAction[] actions)
    {
        return new ComplexAction(actions);
    }
}
