/*
 * Empty placeholder class with only a default constructor.
 */
namespace MobUI.IAP
{
	public class BHApple
	{
		public BHApple ()
		{
		}
	}
}
