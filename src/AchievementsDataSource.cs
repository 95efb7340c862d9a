/*
 * Exposes every achievement held by Game.AchievementsSet as one list, with no filtering.
 */
using System.Collections.Generic;

public class AchievementsDataSource
{
	public static List<Achievement> GetData()
	{
        return Game.AchievementsSet.GetAllAchievements();
	}
}
