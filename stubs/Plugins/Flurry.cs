// Stand-in for the Flurry Android plugin: records the session and every event it is sent.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAndroidManager : MonoBehaviour
{
}

public static class FlurryAndroid
{
	public static string ApiKey { get; private set; }
	public static readonly List<string> Events = new List<string>();
	public static readonly List<Dictionary<string, string>> EventParameters = new List<Dictionary<string, string>>();
	public static readonly List<string> EndedEvents = new List<string>();

	public static void Reset()
	{
		ApiKey = null;
		Events.Clear();
		EventParameters.Clear();
		EndedEvents.Clear();
	}

	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
	{
		ApiKey = apiKey;
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		logEvent(eventName, null, isTimed);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Events.Add(eventName);
		EventParameters.Add(parameters);
	}

	public static void endTimedEvent(string eventName)
	{
		EndedEvents.Add(eventName);
	}
}
