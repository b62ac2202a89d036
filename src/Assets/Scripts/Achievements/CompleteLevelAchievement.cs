/*
 * An achievement variant that AchievementManager advances only when the "targetLevel" argument
 * equals TargetLevel.
 */
using UnityEngine;

public class CompleteLevelAchievement : Achievement
{
    private int targetLevel;

	public CompleteLevelAchievement(string id, Type type, int targetProgress, int targetLevel, int xp, int coins)
		: base(id, type, targetProgress, xp, coins)
    {
        this.targetLevel = targetLevel;
    }

    public int TargetLevel
    {
        get { return targetLevel; }
    }
}
