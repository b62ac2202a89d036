// Stand-in for the Playscape SDK: a coin wallet starting at 0, badges, and a record of pages and analytics.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PlayscapeManager
{
	public static event Action<string> onInitResultEvent;

	public static void InitResult(string result)
	{
		if (onInitResultEvent != null)
			onInitResultEvent(result);
	}

	internal static void Reset()
	{
		onInitResultEvent = null;
	}
}

public static class Playscape
{
	static int coins;
	public static readonly HashSet<string> Badges = new HashSet<string>();
	public static readonly List<string> Calls = new List<string>();

	public static void Reset()
	{
		coins = 0;
		Badges.Clear();
		Calls.Clear();
		PlayscapeManager.Reset();
	}

	public static void showPage() { Calls.Add("showPage"); }
	public static void showCatalog() { Calls.Add("showCatalog"); }
	public static void onPause() { Calls.Add("onPause"); }
	public static void onGameExit() { Calls.Add("onGameExit"); }
	public static void analytics(string eventName) { Calls.Add("analytics:" + eventName); }

	public static int queryCoinBalance()
	{
		return coins;
	}

	public static void depositCoins(int amount)
	{
		coins += amount;
	}

	public static void chargeCoins(int amount, string itemId, AndroidJavaRunnable success, AndroidJavaRunnable failure)
	{
		if (amount > coins) {
			failure();
			return;
		}
		coins -= amount;
		success();
	}

	public static bool isBadgeUnlocked(string badgeId)
	{
		return Badges.Contains(badgeId);
	}

	public static void unlockBadge(string badgeId)
	{
		Badges.Add(badgeId);
	}
}
