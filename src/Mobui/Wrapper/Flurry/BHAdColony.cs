/*
 * Singleton video-ad provider that fits AdColony into the AbstractAdsVideo contract. It maps the
 * wrapper's finish and fail actions onto the base class's Success and Fail handlers, either of
 * which may be null.
 */
using GALBENO.Wrapper;
namespace MobUI
{
	public class BHAdColony : AbstractAdsVideo
	{
		private static BHAdColony singleton;

		public BHAdColony ()
		{
		}

		public static BHAdColony  Singleton {
			get { if (singleton == null) {
					singleton = new BHAdColony ();
				}

				return singleton; }
		}

		public void Initialize( string app_version, string app_id, string[] zoneids)
		{
			AdColonyWrapper.Configure( app_version, app_id, zoneids);
		}

		public override void ShowVideo ()
		{
			// Success and Fail are read when the callback fires, not when ShowVideo is called.
			AdColonyWrapper.ShowVideoAd (
				() => { if (this.Success != null) { this.Success (); } },
				() => { if (this.Fail != null) { this.Fail (); }});
		}

		public override bool HasVideo ()
		{
			return AdColonyWrapper.IsVideoAvailable ();
		}
	
	}
}
