/*
 * Enum with two leaderboard kinds, Friends and General.
 */
namespace MobUI.Manager.Data
{
	public enum LeaderboardType { Friends, General };
}
