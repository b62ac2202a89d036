/*
 * An achievement variant that AchievementManager advances only when the "targetWorld" argument
 * equals TargetWorld.
 */
using UnityEngine;

public class CompleteWorldAchievement : Achievement
{
    private int targetWorld;

	public CompleteWorldAchievement(string id, Type type, int targetProgress, int targetWorld, int xp, int coins)
		: base(id, type, targetProgress, xp, coins)
    {
        this.targetWorld = targetWorld;
    }

    public int TargetWorld
    {
        get { return targetWorld; }
    }
}
