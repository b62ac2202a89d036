// Stand-in for the MoPub Android plugin: banners and interstitials get no fill unless a test sets MoPubAndroid.Fill.
using System;
using UnityEngine;

public enum MoPubAdPlacement
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}

public class MoPubAndroidManager : MonoBehaviour
{
	public static event Action onAdLoadedEvent;
	public static event Action onAdFailedEvent;
	public static event Action onInterstitialLoadedEvent;
	public static event Action onInterstitialFailedEvent;

	internal static void Raise(bool interstitial, bool loaded)
	{
		Action e = interstitial ? (loaded ? onInterstitialLoadedEvent : onInterstitialFailedEvent) : (loaded ? onAdLoadedEvent : onAdFailedEvent);
		if (e != null)
			e();
	}
}

public static class MoPubAndroid
{
	public static bool Fill;
	public static string BannerId { get; private set; }
	public static MoPubAdPlacement BannerPlacement { get; private set; }
	public static bool BannerShown { get; private set; }
	public static string BannerKeywords { get; private set; }
	public static string InterstitialId { get; private set; }
	public static int InterstitialsShown { get; private set; }

	public static void Reset()
	{
		Fill = false;
		BannerId = null;
		BannerPlacement = MoPubAdPlacement.TopLeft;
		BannerShown = false;
		BannerKeywords = null;
		InterstitialId = null;
		InterstitialsShown = 0;
	}

	public static void createBanner(string adUnitId, MoPubAdPlacement placement)
	{
		if (Fill) {
			BannerId = adUnitId;
			BannerPlacement = placement;
			BannerShown = true;
		}
		MoPubAndroidManager.Raise(false, Fill);
	}

	public static void hideBanner(bool hide)
	{
		BannerShown = BannerId != null && !hide;
	}

	public static void destroyBanner()
	{
		BannerId = null;
		BannerShown = false;
	}

	public static void setBannerKeywords(string keywords)
	{
		BannerKeywords = keywords;
	}

	public static void requestInterstitalAd(string adUnitId)
	{
		InterstitialId = Fill ? adUnitId : null;
		MoPubAndroidManager.Raise(true, Fill);
	}

	public static void showInterstitalAd()
	{
		if (InterstitialId != null) {
			InterstitialsShown++;
			InterstitialId = null;
		}
	}
}
