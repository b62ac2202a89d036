// Stand-in for the Vungle Android plugin: no video unless a test sets VungleAndroid.Fill; a shown video ends at once.
using System;
using UnityEngine;

public class VungleAndroidManager : MonoBehaviour
{
	public static event Action onVungleAdEndEvent;

	internal static void AdEnd()
	{
		if (onVungleAdEndEvent != null)
			onVungleAdEndEvent();
	}
}

public static class VungleAndroid
{
	public static bool Fill;
	public static string AppId { get; private set; }
	public static int VideosShown { get; private set; }

	public static void Reset()
	{
		Fill = false;
		AppId = null;
		VideosShown = 0;
	}

	public static void init(string appId)
	{
		AppId = appId;
	}

	public static bool isVideoAvailable()
	{
		return Fill && AppId != null;
	}

	public static void displayAdvert()
	{
		if (!isVideoAvailable())
			return;
		VideosShown++;
		VungleAndroidManager.AdEnd();
	}
}
