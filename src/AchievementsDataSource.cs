using System.Collections.Generic;

public class AchievementsDataSource
{
	public static List<Achievement> GetData()
	{
        var achievementsSet = Game.AchievementsSet;
        var all = achievementsSet.GetAllAchievements();
        return all;
	}
}
