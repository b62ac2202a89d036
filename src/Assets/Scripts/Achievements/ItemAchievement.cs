/*
 * An achievement variant that AchievementManager advances only when the "targetItem" string equals
 * TargetItem.
 */
using UnityEngine;

public class ItemAchievement : Achievement
{
    private string targetItem;

	public ItemAchievement(string id, Type type, int targetProgress, string targetItem, int xp, int coins)
		: base(id, type, targetProgress, xp, coins)
    {
        this.targetItem = targetItem;
    }

    public string TargetItem
    {
        get { return targetItem; }
    }
}
