/*
 * Owns one persistent GameObject named BHAPI that hosts the BHAPIBehaviour and one child object
 * per SDK manager component. Initialize configures the SDKs in a fixed order, reading ids from the
 * constants manager; only the Google Play, MoPub, AdColony, Flurry and Vungle steps do work.
 * BHAPIBehaviour then drives the per-frame work: IAP and saga updates, the ten-minute ad refresh,
 * and launch and close analytics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MobUI;
using MobUI.IAP;
using MobUI.Manager;
using GALBENO;
using System;

public class BHAAPI
{
    static BHAAPI singleton;

    GameObject bhapiObject;

    /// <summary>
    /// First access creates the instance and attaches BHAPIBehaviour, so the hosting object exists
    /// before any coroutine is started on it.
    /// </summary>
    public static BHAAPI Singleton
    {
        get
        {
            if(singleton == null)
            {
                singleton = new BHAAPI();
                singleton.AddAPIManager();
            }
            return singleton;
        }
    }

    /// <summary>
    /// Recreated if missing or destroyed, since a destroyed Unity object compares equal to null;
    /// DontDestroyOnLoad keeps it across scene loads.
    /// </summary>
    public GameObject BHAPIObject
    {
        get
        {
            if(bhapiObject == null)
            {
                bhapiObject = new GameObject("BHAPI");
                UnityEngine.Object.DontDestroyOnLoad(bhapiObject);
            }
            return bhapiObject;
        }
    }

    BHAPIBehaviour bhAPIBehaviour;

    /// <summary>
    /// Adds a new component whenever the field is null, for example after the component was
    /// destroyed.
    /// </summary>
    public BHAPIBehaviour BHAPIBehaviour
    {
        get
        {
            if(bhAPIBehaviour == null)
            {
                bhAPIBehaviour = BHAPIObject.AddComponent<BHAPIBehaviour>();
            }
            return bhAPIBehaviour;
        }
        set
        {
            bhAPIBehaviour = value;
        }
    }

    public void Initialize()
    {
        InitializeEtcetera();
        InitializeChartboost();
        InitializeAppleStoreKit();
        InitializeGooglePlayIAP();
        InitializeAmazonIAP();
        InitializeAdmob();
        InitializeMoPub();
        InitializeMdotM();
        InitializeAdColony();
        InitializeMobage();
        InitializeFlurry();
        InitializePlaytomic();
        InitializeSocial();
        InitializeVungle();
        InitializeEveryplay();
    }

    /// <summary>
    /// Called once from Singleton, so the behaviour exists even if the property is never read.
    /// </summary>
    public void AddAPIManager()
    {
        BHAPIBehaviour = BHAPIObject.AddComponent<BHAPIBehaviour>();
    }

    /// <summary>
    /// Each SDK manager gets its own child object named after its type, for example a
    /// GoogleIABManager object under BHAPI.
    /// </summary>
    public Component AddComponent(Type type)
    {
        GameObject newObject = new GameObject();
        newObject.transform.parent = BHAPIObject.transform;
        newObject.name = type.ToString();
        return newObject.AddComponent(type);
    }

    public void InitializeEtcetera()
    {

    }

    public void InitializeChartboost()
    {

    }

    public void InitializeAppleStoreKit()
    {

    }

    /// <summary>
    /// The manager component is added before BHGoogle.Initialize runs.
    /// </summary>
    public void InitializeGooglePlayIAP()
    {
        Singleton.AddComponent(typeof(GoogleIABManager));
        BHGoogle.Singleton.Initialize();
    }

    public void InitializeAmazonIAP()
    {

    }

    public void InitializeAdmob()
    {

    }

    public void InitializeMoPub()
    {
        // Banner and interstitial ids come from the BHMoPub constants; the banner starts as 320x50
        // at bottom center, which BHAds.SetType and SetPosition can change.
        string moPubID = MobUIConstantsManager.Singleton.GetElement<string>("BHMoPub", "ANDROID.ID");        
        string moPubInterstitialID = MobUIConstantsManager.Singleton.GetElement<string>("BHMoPub", "ANDROID.Interstitial");
        Singleton.AddComponent(typeof(MoPubAndroidManager));
        MobUI.BHMopub.Singleton.Initilize(moPubID, moPubInterstitialID, BHBannerType.BANNER_320x50, BHBannerPosition.BOTTOM_CENTER);
    }

    public void InitializeMdotM()
    {

    }

    public void InitializeAdColony()
    {
        string adColonyID = MobUIConstantsManager.Singleton.GetElement<string>("BHAdColony", "ANDROID.ID");
        // Zones are stored as an ArrayList in the constants and converted to string[] for the SDK.
        ArrayList adColonyZones = MobUIConstantsManager.Singleton.GetElement<ArrayList>("BHAdColony", "ANDROID.ZONES");
        string pluginVersion = MobUIConstantsManager.Singleton.GetElement<string>("plugins", "General.version");
        MobUI.BHAdColony.Singleton.Initialize(pluginVersion, adColonyID, toArrayString(adColonyZones));
    }

    public void InitializeMobage()
    {

    }

    public void InitializeFlurry()
    {
        string flurryID = MobUIConstantsManager.Singleton.GetElement<string>("BHFlurry", "ANDROID.ID");
        // The bool read from the ADS key is passed as the second Initialize argument.
        bool testing = MobUIConstantsManager.Singleton.GetElement<bool>("BHFlurry", "ADS");
        Singleton.AddComponent(typeof(FlurryAndroidManager));
        MobUI.BHFlurry.Singleton.Initialize(flurryID, testing, false);
    }

    public void InitializePlaytomic()
    {

    }

    public void InitializeSocial()
    {

    }

    public void InitializeVungle()
    {
        string vungleID = MobUIConstantsManager.Singleton.GetElement<string>("BHVungle", "ANDROID.ID");
        Singleton.AddComponent(typeof(VungleAndroidManager));
        MobUI.BHVungle.Singleton.Initialize(vungleID);
    }

    public void InitializeEveryplay()
    {

    }

    /// <summary>
    /// Copies the list into a new string array in the same order; each element must be a string, or
    /// the cast in the foreach throws InvalidCastException.
    /// </summary>
    public static string[] toArrayString(ArrayList arrayList)
    {
        List<string> newList = new List<string>();
        foreach(string o in arrayList)
        {
            newList.Add(o);
        }
        return newList.ToArray();
    }
}

/// <summary>
/// Lives on the BHAPI object for the whole run and hooks Unity callbacks into the managers.
/// </summary>
public class BHAPIBehaviour : MonoBehaviour
{
    bool updateActive;
    /// <summary>
    /// Starts at MinValue, so the first check in Update already exceeds ten minutes and refreshes
    /// the ads.
    /// </summary>
    DateTime lastTime = DateTime.MinValue;

    /// <summary>
    /// Increments the persisted PlayscapeInitCounter and reports Launches/&lt;count&gt; only while
    /// the temp gameLaunch flag is absent; for example, the third launch reports Launches/3.
    /// </summary>
    void Awake()
    {
        if(!MobUILoadSaveManager.Singleton.ContainsTemp("gameLaunch"))
        {
            if(!MobUILoadSaveManager.Singleton.Contains("PlayscapeInitCounter"))
            {
                MobUILoadSaveManager.Singleton.SetElement<int>("PlayscapeInitCounter", 0);
            }
            MobUILoadSaveManager.Singleton.SetElement<int>("PlayscapeInitCounter", MobUILoadSaveManager.Singleton.GetElement<int>("PlayscapeInitCounter") + 1);
            PlayscapePlugin.Singleton.Analytics(string.Format("Launches/{0}", MobUILoadSaveManager.Singleton.GetElement<int>("PlayscapeInitCounter")));
        }
        MobUILoadSaveManager.Singleton.SetTempElement<bool>("gameLaunch", true);
    }

    void Update()
    {
        // The clock is read only every 25th frame; at 30 frames per second that is about every
        // 0.83 s.
        if(Time.frameCount % 25 == 0)
        {
            if((DateTime.Now - lastTime).TotalMinutes > 10)
            {
                BHAds.Singleton.UpdateAdsList();
                lastTime = DateTime.Now;
            }
        }
    }

    void LateUpdate()
    {
        BHIAP.Singleton.Update();
        MobUISagaManager.Singleton.Update();
    }

    /// <summary>
    /// Unity passes true when pausing and false when resuming; the Playscape pause hook runs on
    /// both, the default language reload only on resume.
    /// </summary>
    void OnApplicationPause(bool focus)
    {
        Debug.Log("Unity side called: OnPause1 ");
        PlayscapePlugin.Singleton.OnPause();
        Debug.Log("Unity side called: OnPause2 ");
        if(!focus)
        {
            MobUILocalizationManager.Singleton.LoadDefaultLanguage();
        }
    }

    /// <summary>
    /// The temp gameClose flag limits the close event to one report.
    /// </summary>
    void OnApplicationQuit()
    {
        if(!MobUILoadSaveManager.Singleton.ContainsTemp("gameClose"))
        {
            PlayscapePlugin.Singleton.Analytics("gameClose");
        }
        MobUILoadSaveManager.Singleton.SetTempElement<bool>("gameClose", true);
    }
}
