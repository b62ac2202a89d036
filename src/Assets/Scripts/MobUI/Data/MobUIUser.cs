/*
 * A plain holder for a user's uid, display name and image URL strings, each behind a get/set
 * property with no validation.
 */
namespace MobUI.Manager.Data
{
	public class MobUIUser 
	{
		private string uid;
		
		private string displayName;
		
		private string imageURL;


		public string DisplayName
		{
			get{return displayName;}
			set{displayName=value;}
		}
		
		public string Uid
		{
			get{return uid;}
			set{uid=value;}
		}
	
		public string ImageURL
		{
			get{return imageURL;}
			set{imageURL=value;}
		}
	}
}
