/*
 * Picks ad providers for banners, interstitials and rewarded videos from a configured priority
 * order, and falls back down that order when a provider fails. The constructor registers provider
 * singletons into each AdsData map, then LoadData keeps only the configured ids that have a
 * registered provider. The banner and interstitial show methods take the first remaining id and
 * hook its callbacks. On failure they drop that id and try the next while the Actived flag is
 * still set, and an empty list triggers a reload from the "ads" config. While a current* field
 * holds a provider, a further show call for that format does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GALBENO;
using MobUI;
using MobUI.Manager;

/// <summary>
/// Per-format state: the ids still eligible in fallback order, the id-to-provider table those ids
/// refer to, and whether the caller still wants this format shown.
/// </summary>
public class AdsData
{
    List < string > priorityList;
    Hashtable map;
    /// <summary>
    /// Checked by the failure callbacks; while false, a failed provider is not followed by the next
    /// one.
    /// </summary>
    bool actived;

    public AdsData()
    {
        actived = false;
        priorityList = new List<string>();
        map = new Hashtable();
    }

    public List < string > PriorityList
    {
        get
        {
            return priorityList;
        }
        set
        {
            priorityList = value;
        }
    }

    public bool Actived
    {
        get
        {
            return actived;
        }
        set
        {
            actived = value;
        }
    }

    public Hashtable Map
    {
        get
        {
            return map;
        }
        set
        {
            map = value;
        }
    }
}

public class BHAds
{

    static BHAds singleton;

    /// <summary>
    /// Created lazily on first access; construction also registers providers and loads priority
    /// lists, so the constants manager must be ready by then.
    /// </summary>
    public static BHAds Singleton
    {
        get
        {
            if(singleton == null)
            {
                singleton = new BHAds();
            }
            return singleton;
        }
    }

    /// <summary>
    /// The "ads" section of the constants; LoadData reads its interstitial_list, banner_list and
    /// video_list arrays from here.
    /// </summary>
    Hashtable lastData;

    /// <summary>
    /// Non-null while an interstitial show is pending; ShowIntersitialAds only sets Actived while
    /// it is set.
    /// </summary>
    AbstractAds currentInterstitial;
    AdsData interstitialData;

    AbstractAds currentBannerAds;
    AdsData bannerData;

    AbstractAdsVideo currentAdsVideo;
    AdsData videoData;

    public AdsData InterstitialData
    {
        get
        {
            return interstitialData;
        }
        set
        {
            interstitialData = value;
        }
    }

    public AbstractAds CurrentBannerAds
    {
        get
        {
            return currentBannerAds;
        }
        set
        {
            currentBannerAds = value;
        }
    }

    public AbstractAds CurrentInterstitial
    {
        get
        {
            return currentInterstitial;
        }
        set
        {
            currentInterstitial = value;
        }
    }

    public AdsData BannerData
    {
        get
        {
            return bannerData;
        }
        set
        {
            bannerData = value;
        }
    }

    public AbstractAdsVideo CurrentAdsVideo
    {
        get
        {
            return currentAdsVideo;
        }
        set
        {
            currentAdsVideo = value;
        }
    }

    public AdsData VideoData
    {
        get
        {
            return videoData;
        }
        set
        {
            videoData = value;
        }
    }

    public BHAds()
    {
        interstitialData = new AdsData();
        bannerData = new AdsData();
        videoData = new AdsData();
        lastData = MobUIConstantsManager.Singleton.GetElement<Hashtable>("ads", string.Empty);

        // Registration must run before LoadData, because LoadData drops any configured id that has
        // no entry in the map.
        InitialializeAds();
        LoadData();
    }

    /// <summary>
    /// Fills the maps; only MoPub (banner and interstitial), AdColony and Vungle (video) register
    /// anything.
    /// </summary>
    public void InitialializeAds()
    {
        InitializeChartboost();
        InitializeAdmob();
        InitializeMoPub();
        InitializeMdotM();
        InitializeAdColony();
        InitializeVungle();
        InitializeImpact();
    }

    public void InitializeChartboost()
    {

    }

    public void InitializeAdmob()
    {

    }

    public void InitializeMoPub()
    {
        // The same MoPub singleton is stored in both the banner and the interstitial map.
        bannerData.Map["BH_MOPUB"] = MobUI.BHMopub.Singleton;
        interstitialData.Map["BH_MOPUB"] = MobUI.BHMopub.Singleton;
        Debug.Log("Adding MoPub");
    }

    public void InitializeMdotM()
    {

    }

    public void InitializeAdColony()
    {        
        videoData.Map["BH_ADCOLONY"] = MobUI.BHAdColony.Singleton;
    }

    public void InitializeVungle()
    {
        videoData.Map["BH_VUNGLE"] = MobUI.BHVungle.Singleton;
    }

    public void InitializeImpact()
    {

    }

    /// <summary>
    /// Rebuilds each priority list in config order, skipping ids absent from the map; for example
    /// interstitial_list [BH_ADMOB, BH_MOPUB] yields just [BH_MOPUB]. Clearing first also restores
    /// ids removed after earlier failures. A repeated id in the config is kept twice.
    /// </summary>
    public void LoadData()
    {
        interstitialData.PriorityList.Clear();
        foreach(string id in lastData.GetElement<ArrayList>("interstitial_list"))
        {
            if(interstitialData.Map.Contains(id))
            {
                interstitialData.PriorityList.Add(id);
            }
        }

        bannerData.PriorityList.Clear();
        foreach(string id in lastData.GetElement<ArrayList>("banner_list"))
        {
            if(bannerData.Map.Contains(id))
            {
                bannerData.PriorityList.Add(id);
            }
        }

        videoData.PriorityList.Clear();
        foreach(string id in lastData.GetElement<ArrayList>("video_list"))
        {
            if(videoData.Map.Contains(id))
            {
                videoData.PriorityList.Add(id);
            }
        }
    }

    /// <summary>
    /// Runs UpdateAds on the shared BHAPIBehaviour, whose Update also calls this every ten minutes.
    /// </summary>
    public void UpdateAdsList()
    {
        BHAAPI.Singleton.BHAPIBehaviour.StartCoroutine(UpdateAds());
    }

    /// <summary>
    /// Applies to every registered banner provider, not just the current one, so a later fallback
    /// uses the same placement.
    /// </summary>
    public void SetPosition(BHBannerPosition position)
    {
        foreach(AbstractAds ads in bannerData.Map.Values)
        {
            ads.SetPosition(position);
        }
    }

    public void SetType(BHBannerType type)
    {
        foreach(AbstractAds ads in bannerData.Map.Values)
        {
            ads.SetType(type);
        }
    }

    /// <summary>
    /// Fallback example: list [A, B]; A fails, so A is removed and B is shown; if B also fails the
    /// list is empty, so LoadData restores [A, B] and Actived is reset, ending the chain until the
    /// next call.
    /// </summary>
    public void ShowIntersitialAds()
    {
        interstitialData.Actived = true;
        if(currentInterstitial == null)
        {
            if(interstitialData.PriorityList.Count > 0)
            {
                string id = interstitialData.PriorityList[0];
                currentInterstitial = interstitialData.Map[id] as AbstractAds;
                // The captured copy lets the success callback tell whether the slot still holds
                // this provider before clearing it.
                AbstractAds _currentInterstitial = currentInterstitial;
                currentInterstitial.SuccedInterstitial = ()=>
                {
                    if(currentInterstitial == _currentInterstitial)
                    {
                        currentInterstitial = null;
                    }
                };
                currentInterstitial.FailInterstitial = ()=>
                {
                    // id is the one this call picked, so the provider that failed is removed even
                    // if the list has changed since.
                    interstitialData.PriorityList.Remove(id);
                    currentInterstitial = null;
                    if(interstitialData.Actived)
                    {
                        ShowIntersitialAds();
                    }
                };
                currentInterstitial.ShowInterstitial();
            } else
            {
                // Reset so the next call starts again from the top of the configured order.
                LoadData();
                interstitialData.Actived = false;
                currentInterstitial = null;
            }
        }
    }

    /// <summary>
    /// Only clears the flag: a pending interstitial is not closed, but if it fails no further
    /// provider is tried.
    /// </summary>
    public void HideIntersitialAds()
    {
        interstitialData.Actived = false;
    }

    /// <summary>
    /// Same waterfall as interstitials, except there is no success hook: the banner stays current
    /// until HideBannerAds or a failure.
    /// </summary>
    public void ShowBannerAds()
    {
        bannerData.Actived = true;
        if(currentBannerAds == null)
        {
            if(bannerData.PriorityList.Count > 0)
            {
                string id = bannerData.PriorityList[0];
                currentBannerAds = bannerData.Map[id] as AbstractAds;
                AbstractAds _currentBannerAds = currentBannerAds;
                currentBannerAds.Fail = ()=>
                {
                    bannerData.PriorityList.Remove(id);
                    // Detaching the handler keeps a repeated failure report from this provider
                    // from removing ids or restarting the chain again.
                    _currentBannerAds.Fail = null;
                    currentBannerAds = null;
                    if(bannerData.Actived)
                    {
                        ShowBannerAds();
                    }
                };
                currentBannerAds.ShowBanner();
            } else
            {
                // Only refills the list; Actived stays true and nothing is shown until
                // ShowBannerAds is called again.
                LoadData();
            }
        }
    }

    public void HideBannerAds()
    {
        bannerData.Actived = false;
        if(currentBannerAds != null)
        {
            currentBannerAds.HideBanner();
            // Removing the handler first means a late failure from the hidden banner cannot start
            // the next provider.
            currentBannerAds.Fail = null;
            currentBannerAds = null;
        }
    }

    /// <summary>
    /// Hides every registered banner provider but leaves currentBannerAds and Actived as they are.
    /// </summary>
    public void ForceRemoveAllBanners()
    {
        foreach(AbstractAds ads in bannerData.Map.Values)
        {
            ads.HideBanner();
        }
    }

    /// <summary>
    /// Shows the first provider in priority order whose HasVideo is true and hands it the
    /// callbacks; unlike the other formats, no provider is removed from the list. When none has a
    /// video, fail runs at once.
    /// </summary>
    public void ShowVideoAds(Action success, Action fail)
    {
        bool called = false;
        foreach(string id in videoData.PriorityList)
        {
            AbstractAdsVideo video = videoData.Map[id] as AbstractAdsVideo;
            Debug.Log("Teste Check " + video.ToString());
            if(video.HasVideo())
            {
                Debug.Log("Teste Show " + video.ToString());
                
                currentAdsVideo = video;
                currentAdsVideo.Success = success;
                currentAdsVideo.Fail = fail;

                video.ShowVideo();
                called = true;
                break;
            }
        }

        if(!called && fail != null)
        {
            fail();
        }
    }

    /// <summary>
    /// Same scan as ShowVideoAds without showing anything; true as soon as a listed provider
    /// reports a video.
    /// </summary>
    public bool HasVideo()
    {
        foreach(string id in videoData.PriorityList)
        {
            AbstractAdsVideo video = videoData.Map[id] as AbstractAdsVideo;
            if(video.HasVideo())
            {
                return true;
            }
        }

        return false;
    }

    IEnumerator UpdateAds()
    {
        yield return null;
    }
}
