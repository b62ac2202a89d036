using UnityEngine;

/// <summary>
/// An achievement variant with no target, so every THREESTAR call advances it.
/// </summary>
public class ThreeStarAchievement : Achievement
{
	public ThreeStarAchievement(string id, Type type, int targetProgress, int xp, int coins)
		: base(id, type, targetProgress, xp, coins)
    {
    }
}
