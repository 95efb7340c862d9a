using UnityEngine;

/// <summary>
/// Actions that unlock one achievement.
/// </summary>
public class AchievementActions
{
    public struct Unlock : IAction
    {
        public Achievement Achievement;
    }
}
