/*
 * Singleton banner and interstitial provider built on MopubWrapper, implementing AbstractAds.
 * Initilize stores the ad unit ids and the requested banner layout. ShowBanner translates that
 * layout into MoPub enums when it first creates the banner. The inherited IsShowing and IsCreated
 * flags reconcile asynchronous creation with show and hide calls made while it loads.
 */
using GALBENO.Wrapper;

namespace MobUI
{
	public class BHMopub: AbstractAds
	{
		private static BHMopub   singleton;



		/// <summary>
		/// Banner ad unit id, passed to CreateBanner.
		/// </summary>
		private string ID;
		/// <summary>
		/// Interstitial ad unit id, used both to request and to show.
		/// </summary>
		private string interstitialAds;
		private BHBannerType type;
		
		private BHBannerPosition position;

		public BHMopub ()
		{
		}


		public static BHMopub  Singleton {
			get { if (singleton == null) {
					singleton = new BHMopub ();
				}
				
				return singleton; }
		}
		
		public void Initilize(string ID, string interstitialAds, BHBannerType type, BHBannerPosition position)
		{
			this.ID = ID;
			this.type = type;
			this.position = position;
			this.interstitialAds = interstitialAds;
		}
		
		
		/// <summary>
		/// The first call creates the banner; later calls only unhide it. If HideBanner runs while
		/// creation is loading, the success callback sees IsShowing false and hides the new banner.
		/// On failure IsCreated stays false, so the next ShowBanner tries to create it again.
		/// </summary>
		public override void ShowBanner()
		{
			IsShowing = true;
			
			if ( IsCreated) {
				MopubWrapper.ShowBanner(true);
			} else {
				MopubWrapper.CreateBanner( ID, convertType( type), convertPosition( position),() =>{
					IsCreated = true;
					if( ! IsShowing)
					{
						HideBanner();
					}
				},() =>{
					if( Fail != null)
					{
						Fail();
					}
					IsCreated = false;
				});
			}
		}
		
		public override void HideBanner()
		{
			IsShowing = false;
			MopubWrapper.ShowBanner(false);
		}
		
		/// <summary>
		/// Each call requests a fresh interstitial, shows it as soon as it loads, then reports
		/// success. A load failure is reported through FailInterstitial.
		/// </summary>
		public override void ShowInterstitial()	
		{
			MopubWrapper.RequestInterstitialAd(interstitialAds, string.Empty, ()=>{
				
				MopubWrapper.ShowInterstitialAd(interstitialAds);
				SuccedInterstitial();
				
			},()=>{
				
				FailInterstitial();
				
			});
		}
		
		/// <summary>
		/// SetType and SetPosition only affect a banner created afterwards; an existing banner
		/// keeps its layout.
		/// </summary>
		public override void SetType( BHBannerType type)
		{
			this.type = type;
		}
		
		public override void SetPosition( BHBannerPosition position)
		{
			this.position = position;
		}
		
		/// <summary>
		/// Unlisted positions fall back to top-left.
		/// </summary>
		private static BHMoPubAdPosition convertPosition( BHBannerPosition position)
		{
			switch( position){
				case BHBannerPosition.BOTTOM_CENTER:
					return  BHMoPubAdPosition.BottomCenter;
				case BHBannerPosition.BOTTOM_LEFT:
					return  BHMoPubAdPosition.BottomLeft;
				case BHBannerPosition.BOTTOM_RIGHT:
					return  BHMoPubAdPosition.BottomRight;
				case BHBannerPosition.CENTERED:
					return  BHMoPubAdPosition.Centered;
				case BHBannerPosition.TOP_CENTER:
					return  BHMoPubAdPosition.TopCenter;
				case BHBannerPosition.TOP_LEFT:
					return  BHMoPubAdPosition.TopLeft;
				case BHBannerPosition.TOP_RIGHT:
					return  BHMoPubAdPosition.TopRight;
				default:
					return  BHMoPubAdPosition.TopLeft;
			}
		}



		/// <summary>
		/// Several types share a size. For example, BANNER_ADAPTIVE_BANNER and
		/// BANNER_FACEBOOK_320x50 both become Size320x50, and BANNER_FACEBOOK_250x250 becomes
		/// Size300x250. Anything unlisted falls back to Size320x50.
		/// </summary>
		private static BHMoPubBannerType convertType( BHBannerType type)
		{
			switch( type){
				case BHBannerType.BANNER_300x250:
					return BHMoPubBannerType.Size300x250;
				case BHBannerType.BANNER_320x50:
					return BHMoPubBannerType.Size320x50;
				case BHBannerType.BANNER_ADAPTIVE_BANNER:
					return BHMoPubBannerType.Size320x50;
				case BHBannerType.BANNER_ADAPTIVE_SMART_BANNER:
					return BHMoPubBannerType.Size728x90;
				case BHBannerType.BANNER_AMAZON_120x240:
					return BHMoPubBannerType.Size160x600;
				case BHBannerType.BANNER_AMAZON_300x250:
					return BHMoPubBannerType.Size300x250;
				case BHBannerType.BANNER_FACEBOOK_250x250:
					return BHMoPubBannerType.Size300x250;
				case BHBannerType.BANNER_FACEBOOK_300x250:
					return BHMoPubBannerType.Size300x250;
				case BHBannerType.BANNER_FACEBOOK_320x50:
					return BHMoPubBannerType.Size320x50;
				case BHBannerType.BANNER_WEBVIEW_EXPANDED:
					return BHMoPubBannerType.Size320x50;
				case BHBannerType.BANNER_WEBVIEW_RESIZED:
					return BHMoPubBannerType.Size320x50;
				case BHBannerType.BANNER_WEBVIEW_STATIC:
					return BHMoPubBannerType.Size320x50;
				default:
					return BHMoPubBannerType.Size320x50;
			}
		}
	}
}
