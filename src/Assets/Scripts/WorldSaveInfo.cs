public class WorldSaveInfo
{
	private bool unlockBought;

	public bool UnlockBought
	{
		get { return unlockBought; }
		set { unlockBought = value; }
	}
}
