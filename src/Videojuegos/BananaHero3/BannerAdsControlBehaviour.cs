/*
 * Shows a banner only when the save data says ads are active. It sets the shared banner's position
 * and phone type and shows the banner 1.5 s later, or otherwise destroys its own object, which
 * triggers OnDestroy and hides the banner. Regaining focus shows the banner again after the same
 * delay, and losing focus or destroying the object hides it.
 */
using UnityEngine;
using System.Collections;
using MobUI.Manager.Data;
using MobUI.Manager;

public class BannerAdsControlBehaviour : MonoBehaviour 
{
	public BHBannerPosition Position;
	public BHBannerType TypePhone;
	public BHBannerType TypeTablet = BHBannerType.BANNER_320x50;
	
	private UIWidget widget;
	
	void Awake()
	{
		BHBannerType bannerType = this.TypePhone;
		
		widget = this.GetComponent<UIWidget>();
		
		if(MobUILoadSaveManager.Singleton.HasAds() == true)
		{
			BHAds.Singleton.SetPosition(this.Position);
			BHAds.Singleton.SetType(bannerType);
			this.StartCoroutine(this.ShowFirstBanner());
		}
		else
		{
			Destroy(this.gameObject);
		}		
	}
	
	private IEnumerator ShowFirstBanner()
	{
		yield return new WaitForSeconds(1.5f);
		BHAds.Singleton.ShowBannerAds();
	}
	
	/// <summary>
	/// Unity runs this message as a coroutine because it returns IEnumerator, which lets the show
	/// wait.
	/// </summary>
	private IEnumerator OnApplicationFocus(bool focus)
	{
		if(focus)
		{
			yield return new WaitForSeconds(1.5f);
			BHAds.Singleton.ShowBannerAds();
		}
		else
		{
			BHAds.Singleton.HideBannerAds();
		}
	}
	
	void Update()
	{
	}
	
	void OnDestroy()
	{
		BHAds.Singleton.HideBannerAds();
	}
}
