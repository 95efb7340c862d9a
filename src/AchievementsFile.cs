using System;
using System.Collections.Generic;

/// <summary>
/// The achievements as Resources/Data/achievements holds them.
/// </summary>
[Serializable]
public class AchievementsFile
{
    public List<Achievement> achievements;

    public List<Achievement> GetAllAchievements()
    {
        return achievements;
    }
}
