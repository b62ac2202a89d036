/*
 * Singleton adapter over the Android Vungle plugin that plays an advert and reports its end
 * through a one-shot handler.
 */
using System;

namespace GALBENO.Wrapper
{
	public class VungleWrapper
	{
		private static VungleWrapper   singleton;

		public VungleWrapper ()
		{
		}

		public static VungleWrapper  Singleton {
			get { if (singleton == null) {
					singleton = new VungleWrapper ();
				}

				return singleton; }
		}
	
		public void Initialize(string appId)
		{
			VungleAndroid.init (appId);
		}


		public void ShowVideo( Action Success, Action Fail)
		{ 
			Action SuccessHandler = null;
			SuccessHandler = () =>
			{
				Success();
				VungleAndroidManager.onVungleAdEndEvent -= SuccessHandler;
			};	
		
			
			// Subscribed before display so the end event reaches it. When no video is available,
			// the handler is removed again and Fail runs at once if set.
			VungleAndroidManager.onVungleAdEndEvent += SuccessHandler;
			
			if (VungleAndroid.isVideoAvailable ()) 
			{
				VungleAndroid.displayAdvert ();
			}
			else
			{
				VungleAndroidManager.onVungleAdEndEvent -= SuccessHandler;
				if( Fail != null)
				{
					Fail();
				}
			}
			
		}
		public bool HasVideo()
		{
			return VungleAndroid.isVideoAvailable ();
		}
	
	}
}
