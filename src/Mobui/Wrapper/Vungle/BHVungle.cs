/*
 * Singleton video-ad provider that fits Vungle into AbstractAdsVideo. It forwards to VungleWrapper
 * and maps its results onto the base Success and Fail handlers, either of which may be null.
 */
namespace MobUI
{
	public class BHVungle:AbstractAdsVideo 
	{
		
		private static BHVungle   singleton;				
		
		public BHVungle ()
		{
		}				
		
		public static BHVungle Singleton {
			get { 
				if (singleton == null) {
					singleton = new BHVungle ();
				}
				
				return singleton; 
			}
		}

		public void Initialize(string appID)
		{
			GALBENO.Wrapper.VungleWrapper.Singleton.Initialize (appID);
		}
		
		
		public override void ShowVideo ()
		{
			// Handlers are read at callback time, so ones set after ShowVideo still apply.
			GALBENO.Wrapper.VungleWrapper.Singleton.ShowVideo (
				() => { if (this.Success != null) { this.Success (); } },
				() => { if (this.Fail != null) { this.Fail (); } });
		}
		
		public override bool HasVideo ()
		{
			return GALBENO.Wrapper.VungleWrapper.Singleton.HasVideo ();
		}
	}
	
}
