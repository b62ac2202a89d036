/*
 * An empty class with no fields, properties or methods.
 */
namespace MobUI.Manager.Data
{	
	public class MobUILeaderboard 
	{
	}
}
