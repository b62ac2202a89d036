/*
 * Hides the banner while this object exists and shows it again on destroy only if it was active at
 * Awake.
 */
using UnityEngine;
using MobUI.Manager.Data;

public class StoreBannerAdsControlBehaviour : MonoBehaviour 
{
	private bool isShowing;
	
	void Awake()
	{
		this.isShowing = BHAds.Singleton.BannerData.Actived;
		BHAds.Singleton.HideBannerAds();
	}
	
	void OnDestroy()
	{
		if(this.isShowing)
		{
			BHAds.Singleton.ShowBannerAds();
		}
	}
}
