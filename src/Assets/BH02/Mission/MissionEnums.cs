/*
 * Declares two enums: one names kinds of mission action, the other names kinds of mission
 * constraint. Their member order sets their integer values, so inserting a member shifts every
 * later value.
 */
namespace BH02.Mission
{
	public enum MissionActionType
	{
		SlideSlime,
		JumpHeight,
		JumpDistance,
		StayOnAir,
		WalkQuicksand,
		CollectCoin,
		JumpOverQuicksand,
		EvadeGhost,
		EvadeGhostSingleOne,
		DoubleJump,
		CrowFlight,
		Toasty,
		Climb,
		CollectEmeralds,
		CollectGoldGhost,
		CollectGhost,
		Die,
		VanishGhost,
		RunFaster,
		CollectComboCoin,
		Shout,
		WalkPerfectly,
		UseCrow,
		JumpFromObstacleToObstacle,
		HoldDogsDistance,
		GetOutDogsDust
	}

	public enum MissionConstraintType
	{
		Height,
		Distance,
		Duration,
		Powerup,
		DistanceInterval,
		Region,
		Head,
		LessDistance,
		OutDistance,
		LessDistanceWithDuration
	}
}
