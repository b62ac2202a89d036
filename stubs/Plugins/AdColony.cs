// Stand-in for the AdColony plugin: no video unless a test sets AdColony.Fill; a shown video ends on the next frame.
using System;
using UnityEngine;

public static class AdColony
{
	public static bool Fill;
	public static string V4VCName;
	public static int V4VCAmount;
	public static Action OnVideoStarted;
	public static Action OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	public static string AppVersion { get; private set; }
	public static string AppId { get; private set; }
	public static string[] ZoneIds { get; private set; }
	public static int VideosShown { get; private set; }

	static string deviceId;
	static bool playing, rewarded;
	static AdColonyRunner runner;

	public static void Reset()
	{
		Fill = false;
		V4VCName = null;
		V4VCAmount = 0;
		OnVideoStarted = null;
		OnVideoFinished = null;
		OnV4VCResult = null;
		AppVersion = AppId = null;
		ZoneIds = null;
		VideosShown = 0;
		playing = rewarded = false;
		if (runner != null)
			UnityEngine.Object.Destroy(runner.gameObject);
		runner = null;
	}

	public static void Configure(string app_version, string app_id, params string[] zone_ids)
	{
		AppVersion = app_version;
		AppId = app_id;
		ZoneIds = zone_ids;
	}

	public static bool IsVideoAvailable(string zone_id = null)
	{
		return Fill && AppId != null && !playing && (zone_id == null || ZoneIds != null && Array.IndexOf(ZoneIds, zone_id) >= 0);
	}

	public static bool IsV4VCAvailable(string zone_id = null)
	{
		return IsVideoAvailable(zone_id) && V4VCAmount > 0;
	}

	public static string GetDeviceID()
	{
		if (deviceId == null)
			deviceId = Guid.NewGuid().ToString("N");
		return deviceId;
	}

	public static string GetOpenUDID() { return GetDeviceID(); }
	public static string GetODIN1() { return GetDeviceID(); }
	public static int GetV4VCAmount(string zone_id = null) { return V4VCAmount; }
	public static string GetV4VCName(string zone_id = null) { return V4VCName; }

	public static bool ShowVideoAd(string zone_id = null)
	{
		return Play(zone_id, false);
	}

	public static bool ShowV4VC(bool popup_result, string zone_id = null)
	{
		return Play(zone_id, true);
	}

	public static void OfferV4VC(bool popup_result, string zone_id = null)
	{
		Play(zone_id, true);
	}

	static bool Play(string zone_id, bool v4vc)
	{
		if (v4vc ? !IsV4VCAvailable(zone_id) : !IsVideoAvailable(zone_id))
			return false;
		playing = true;
		rewarded = v4vc;
		VideosShown++;
		if (runner == null) {
			GameObject go = new GameObject("AdColony");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<AdColonyRunner>();
		}
		return true;
	}

	internal static void EndVideo()
	{
		if (!playing)
			return;
		playing = false;
		if (OnVideoStarted != null)
			OnVideoStarted();
		if (OnVideoFinished != null)
			OnVideoFinished();
		if (rewarded && OnV4VCResult != null)
			OnV4VCResult(true, V4VCName, V4VCAmount);
	}
}

public class AdColonyRunner : MonoBehaviour
{
	void Update()
	{
		AdColony.EndVideo();
	}
}
