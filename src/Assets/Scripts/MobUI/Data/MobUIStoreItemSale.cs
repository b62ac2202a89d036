/*
 * Carries one display string through DisplayText and has no other behaviour.
 */
namespace MobUI.Manager.Data
{
	public class MobUIStoreItemSale
	{
		
		private string dropRate;
		
		public MobUIStoreItemSale ()
		{
			this.dropRate = dropRate;
		}
		
		public string DisplayText 
		{
			get{return dropRate;}
			set{dropRate = value;}
		}	
	}
}
