/*
 * Action carrying an achievement to unlock, tagged as a system action.
 */
using UnityEngine;

public class AchievementActions
{
    [FluxAttributes.FluxTag(Tag = FluxAttributes.TagTypes.System)]
    public struct Unlock : IAction
    {
        public Achievement Achievement;
    }
}
