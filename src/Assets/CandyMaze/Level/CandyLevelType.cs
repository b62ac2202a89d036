/*
 * Enum of level kinds: normal or time-limited.
 */
namespace CandyMaze.Level
{
	public enum CandyLevelType
	{
		NORMAL,
		TIME_LIMIT
	}
}
