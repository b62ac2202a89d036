/*
 * Static adapter over the Android MoPub plugin that turns its global load and fail events into
 * per-call success and fail actions. Each request subscribes a pair of one-shot handlers.
 * Whichever fires first unsubscribes both, so neither runs again for a later load.
 */
using System;
using UnityEngine;

namespace GALBENO.Wrapper
{
	public class MopubWrapper
	{

		public MopubWrapper ()
		{
		}


		public static void CreateBanner( string ID, BHMoPubBannerType type, BHMoPubAdPosition position, Action Success, Action Fail)
		{
			// Declared as null first so each lambda can refer to both handlers when removing them.
			Action SuccessHandler = null;
			Action FailHandler = null;
			SuccessHandler = () => {
				Success();
				MoPubAndroidManager.onAdLoadedEvent -= SuccessHandler;
				MoPubAndroidManager.onAdFailedEvent -= FailHandler;
			};
			FailHandler = () => {
				Fail();
				MoPubAndroidManager.onAdLoadedEvent -= SuccessHandler;
				MoPubAndroidManager.onAdFailedEvent -= FailHandler;
			};

			MoPubAndroidManager.onAdLoadedEvent += SuccessHandler;
			MoPubAndroidManager.onAdFailedEvent += FailHandler;

			MoPubAndroid.createBanner( ID, convertPosition( position));
		}


		/// <summary>
		/// Hides rather than destroys, so ShowBanner(true) can bring the same banner back.
		/// </summary>
		public static void ShowBanner( bool show)
		{
			MoPubAndroid.hideBanner( !show);
		}


		public static void DestroyBanner()
		{
			MoPubAndroid.destroyBanner();
		}


		public static void RefreshAd( string keywords)
		{
			MoPubAndroid.setBannerKeywords( keywords);
		}


		/// <summary>
		/// Same one-shot handler pattern as CreateBanner, applied to the interstitial events.
		/// </summary>
		public static void RequestInterstitialAd( string adUnitId, string keywords, Action Success, Action Fail)
		{

			Action SuccessHandler = null;
			Action FailHandler = null;
			SuccessHandler = () =>
			{
				Success();
				MoPubAndroidManager.onInterstitialLoadedEvent -= SuccessHandler;
				MoPubAndroidManager.onInterstitialFailedEvent -= FailHandler;
			};
			FailHandler = () =>
			{
				Fail();
				MoPubAndroidManager.onInterstitialLoadedEvent -= SuccessHandler;
				MoPubAndroidManager.onInterstitialFailedEvent -= FailHandler;
			};
			MoPubAndroidManager.onInterstitialLoadedEvent += SuccessHandler;
			MoPubAndroidManager.onInterstitialFailedEvent += FailHandler;
			
			MoPubAndroid.requestInterstitalAd( adUnitId);
		}


		public static void ShowInterstitialAd( string adUnitId)
		{
			MoPubAndroid.showInterstitalAd();
		}


		/// <summary>
		/// Maps each value to the same-named placement; unlisted values become TopLeft.
		/// </summary>
		private static MoPubAdPlacement convertPosition( BHMoPubAdPosition position)
		{
			switch( position){
				case BHMoPubAdPosition.BottomCenter:
					return MoPubAdPlacement.BottomCenter;
				case BHMoPubAdPosition.BottomLeft:
					return MoPubAdPlacement.BottomLeft;
				case BHMoPubAdPosition.BottomRight:
					return MoPubAdPlacement.BottomRight;
				case BHMoPubAdPosition.Centered:
					return MoPubAdPlacement.Centered;
				case BHMoPubAdPosition.TopCenter:
					return MoPubAdPlacement.TopCenter;
				case BHMoPubAdPosition.TopLeft:
					return MoPubAdPlacement.TopLeft;
				case BHMoPubAdPosition.TopRight:
					return MoPubAdPlacement.TopRight;
				default:
					return MoPubAdPlacement.TopLeft;
			}
		}
		
	
	}
}
