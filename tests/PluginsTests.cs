using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALBENO;
using MobUI.Manager;
using MobUI.Manager.Data;
using UnityEngine;
using Xunit;

public class PluginsTests : GameTest
{
	const string GoldSku = "com.example.candymaze.gold1000", BuckSku = "com.example.candymaze.bucks50", WorldSku = "com.example.candymaze.world2";

	static void Launch()
	{
		LoadScene("Start", () => Make("Game", typeof(GameStartBehaviour)));
		Host.Frames(1);
	}

	static MobUIStoreItem Item(string id)
	{
		MobUIStoreItem item = null;
		MobUIStoreManager.Singleton.GetItem(id, i => item = i, (i, m) => Assert.Fail(m));
		return item;
	}

	readonly List<string> refusals = new List<string>();

	// Buys as the store does; returns the refusal, if any.
	string Buy(string id)
	{
		MobUIStoreItem item = MobUIStoreManager.Singleton.GetItemLocalData(id);
		string error = null;
		MobUIStoreManager.Singleton.StartTransaction(item, () => MobUIStoreManager.Singleton.FinishTransaction(item), m => refusals.Add(error = m));
		return error;
	}

	[Fact]
	public void J1_Launch_SetsUpPluginsCountsLaunchesAndReports()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "t1_launch_" + Guid.NewGuid().ToString("N") + ".json");
		Host.PlayerPrefsPath = prefs;
		GoogleIAB.AddProduct(GoldSku, "$0.99", "{0} gold");
		Launch();
		Assert.Equal("candymaze-google-play-public-key", GoogleIAB.PublicKey);
		Assert.Equal(new[] { "1.0.0", "adcolony-app-candymaze", "adcolony-zone-video" }, new[] { AdColony.AppVersion, AdColony.AppId }.Concat(AdColony.ZoneIds));
		Assert.Equal("flurry-candymaze", FlurryAndroid.ApiKey);
		Assert.Equal("vungle-candymaze", VungleAndroid.AppId);
		MoPubAndroid.Fill = true;
		BHAds.Singleton.ShowBannerAds();
		Assert.Equal("mopub-banner-candymaze", MoPubAndroid.BannerId);
		Assert.Equal(MoPubAdPlacement.BottomCenter, MoPubAndroid.BannerPlacement);
		Assert.Contains("analytics:custom/Launches/1", Playscape.Calls);
		// the launch frame's billing update fetched the catalogue
		Assert.Equal("$0.99", Item("gold").DisplayPrice);

		Launch();
		Host.Frames(25);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(GoogleIABManager)));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(BHAPIBehaviour)));
		Host.Pause(true);
		Assert.Contains("onPause", Playscape.Calls);
		Host.Quit();
		Host.Quit();
		Assert.Single(Playscape.Calls, "analytics:custom/gameClose");
		Assert.Single(Playscape.Calls, c => c.StartsWith("analytics:custom/Launches"));
		Assert.Empty(Errors());

		new PluginsTests(); // the next launch: a fresh process over the saved prefs
		Host.PlayerPrefsPath = prefs;
		Launch();
		File.Delete(prefs);
		Assert.Contains("analytics:custom/Launches/2", Playscape.Calls);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J17_Ads_BannerInterstitialAndVideoForFreeGold()
	{
		Launch();
		MoPubAndroid.Fill = true;
		AdColony.Fill = true;
		LoadScene("Menu", () => {
			Make("Debug", typeof(DebugAdsBehaviour));
			var banner = Make("Banner").AddComponent<BannerAdsControlBehaviour>();
			banner.Position = BHBannerPosition.TOP_RIGHT;
			Make("FreeGold", typeof(BoxCollider), typeof(FreeGoldButtonBehaviour));
		});
		Host.Frames(30);
		Assert.False(MoPubAndroid.BannerShown);
		Host.Frames(20);
		Assert.True(MoPubAndroid.BannerShown);
		Assert.Equal(MoPubAdPlacement.TopRight, MoPubAndroid.BannerPlacement);

		var store = Make("Store", typeof(StoreBannerAdsControlBehaviour));
		Assert.False(MoPubAndroid.BannerShown);
		UnityEngine.Object.Destroy(store);
		Host.Frames(1);
		Assert.True(MoPubAndroid.BannerShown);

		Host.PressButton("Ads");
		Host.Frames(1);
		Assert.Equal(1, MoPubAndroid.InterstitialsShown);

		int gold = MobUILoadSaveManager.Singleton.GetGold();
		Click("FreeGold");
		Assert.Equal(gold, MobUILoadSaveManager.Singleton.GetGold());
		Host.Frames(1);
		Assert.Equal(gold + 25, MobUILoadSaveManager.Singleton.GetGold());
		Assert.Equal(1, AdColony.VideosShown);
		Click("FreeGold");
		Host.Frames(1);
		Assert.Equal(gold + 50, MobUILoadSaveManager.Singleton.GetGold());
		Assert.Contains("analytics:custom/AwardedBucks/25/Bucks" + (gold + 50), Playscape.Calls);
		Assert.Empty(Errors());
	}

	[Fact]
	public void BHAds_FallsBackToNextNetworkAndReloadsItsListsWhenAllFail()
	{
		Launch();
		int gold = MobUILoadSaveManager.Singleton.GetGold();
		VungleAndroid.Fill = true;
		LoadScene("Menu", () => Make("FreeGold", typeof(BoxCollider), typeof(FreeGoldButtonBehaviour)));
		Click("FreeGold");
		Assert.Equal(new[] { 0, 1 }, new[] { AdColony.VideosShown, VungleAndroid.VideosShown });
		Assert.Equal(gold + 25, MobUILoadSaveManager.Singleton.GetGold());

		bool failed = false;
		VungleAndroid.Fill = false;
		BHAds.Singleton.ShowVideoAds(() => Assert.Fail("no video"), () => failed = true);
		Assert.True(failed);

		// MoPub, the only interstitial and banner network, fails: the lists are reloaded for the next request
		BHAds.Singleton.ShowIntersitialAds();
		Assert.Equal(new[] { "BH_MOPUB" }, BHAds.Singleton.InterstitialData.PriorityList);
		Assert.False(BHAds.Singleton.InterstitialData.Actived);
		BHAds.Singleton.ShowBannerAds();
		Assert.Equal(new[] { "BH_MOPUB" }, BHAds.Singleton.BannerData.PriorityList);
		MoPubAndroid.Fill = true;
		BHAds.Singleton.ShowIntersitialAds();
		BHAds.Singleton.ShowBannerAds();
		Assert.Equal(1, MoPubAndroid.InterstitialsShown);
		Assert.True(MoPubAndroid.BannerShown);

		// a player who bought no-ads gets no banner
		BHAds.Singleton.HideBannerAds();
		MobUILoadSaveManager.Singleton.SetAds(false);
		LoadScene("Level", () => Make("Banner", typeof(BannerAdsControlBehaviour)));
		Host.Frames(60);
		Assert.False(MoPubAndroid.BannerShown);
		Assert.Null(GameObject.Find("Banner"));
		Assert.Empty(Errors());
	}

	[Fact]
	public void J13_InAppPurchase_LooksUpPricesBuysAndConsumes()
	{
		GoogleIAB.AddProduct(GoldSku, "$0.99", "{0} gold coins");
		GoogleIAB.AddProduct(BuckSku, "$1.99", "{0} bucks");
		GoogleIAB.SetPaid(GoldSku);
		GoogleIAB.SetPaid(BuckSku);
		Launch();
		MobUIStoreItem gold = Item("gold"), buck = Item("buck");
		Assert.Equal(new[] { "$0.99", "1000 gold coins", "$1.99", "50 bucks" }, new[] { gold.DisplayPrice, gold.DisplayDescription, buck.DisplayPrice, buck.DisplayDescription });

		int coins = MobUILoadSaveManager.Singleton.GetGold(), bucks = MobUILoadSaveManager.Singleton.GetBucks();
		Assert.Null(Buy("gold"));
		Assert.Null(Buy("buck"));
		Assert.Equal(coins + 1000, MobUILoadSaveManager.Singleton.GetGold());
		Assert.Equal(bucks + 50, MobUILoadSaveManager.Singleton.GetBucks());
		Assert.False(GoogleIAB.IsOwned(GoldSku));
		Assert.Null(Buy("gold"));
		Assert.Equal(coins + 2000, MobUILoadSaveManager.Singleton.GetGold());
		Assert.Empty(Errors());
	}

	[Fact]
	public void Billing_RefusesUnpaidPurchaseAndRestoresOwnedOnes()
	{
		GoogleIAB.AddProduct(GoldSku, "$0.99", "{0} gold coins");
		GoogleIAB.AddProduct(WorldSku, "$2.99", "World 2");
		GoogleIAB.AddProduct(BuckSku, "$1.99", "{0} bucks");
		GoogleIAB.SetOwned(WorldSku);
		GoogleIAB.SetOwned(BuckSku);
		Assert.False(MobUILoadSaveManager.Singleton.IsWorldUnlocked(1));
		int bucks = MobUILoadSaveManager.Singleton.GetBucks(), coins = MobUILoadSaveManager.Singleton.GetGold();
		Launch();
		Assert.True(MobUILoadSaveManager.Singleton.GetElement<bool>("world.2"));
		Assert.True(MobUILoadSaveManager.Singleton.IsWorldUnlocked(1));
		Assert.Equal(bucks + 50, MobUILoadSaveManager.Singleton.GetBucks());
		Assert.False(GoogleIAB.IsOwned(BuckSku));
		Assert.True(GoogleIAB.IsOwned(WorldSku));

		Assert.StartsWith("Payment declined", Buy("gold"));
		Assert.Equal(coins, MobUILoadSaveManager.Singleton.GetGold());
		Assert.StartsWith("Item already owned", Buy("world.2"));
		Assert.Equal(2, refusals.Count);
		Assert.Equal(bucks + 50, MobUILoadSaveManager.Singleton.GetBucks());
		Assert.Empty(Errors());
	}

	[Fact]
	public void J22_Analytics_FlurryEventsAndMobageEventWithPlayerStats()
	{
		Launch();
		BHAnalytics.Singleton.FlurryLogEvent("LevelStart", true, new Dictionary<string, string> { { "level", "1-2" } });
		BHAnalytics.Singleton.FlurryLogEvent("StoreOpen");
		BHAnalytics.Singleton.FlurryEndLogEvent("LevelStart");
		Assert.Equal(new[] { "LevelStart", "StoreOpen" }, FlurryAndroid.Events);
		Assert.Equal("1-2", FlurryAndroid.EventParameters[0]["level"]);
		Assert.Equal(new[] { "LevelStart" }, FlurryAndroid.EndedEvents);

		MobUILoadSaveManager.Singleton.SetGold(321);
		MobUILoadSaveManager.Singleton.SetElement("potion.coin", 4);
		MobUILoadSaveManager.Singleton.SetElement("head.cap", true);
		MobUIStoreManager.Singleton.EquipItem(MobUIStoreManager.Singleton.GetItemLocalData("head.cap"));
		BHAnalytics.Singleton.MobageEvent("Win", new Hashtable { { "world", "1" }, { "mode", "" } });
		string line = Host.Log.Last(l => l.Contains("\"evid\""));
		var ev = (Hashtable)MiniJSON.jsonDecode(line.Substring(line.IndexOf('{')));
		var stats = (Hashtable)ev["plst"];
		var payload = (Hashtable)ev["evpl"];
		Assert.Equal(new object[] { "Win", "candymaze-android", "1", "DEFAULT" }, new[] { ev["evid"], ev["asku"], payload["world"], payload["mode"] });
		Assert.Equal(new object[] { "321", "4", "0", "True", "False", "Head_cap" }, new[] { stats["Gold"], stats["#Potion_Coin"], stats["#Potion_Grass"], stats["Head_cap"], stats["Head_crown"], stats["EquipedHead"] });
		Assert.Equal(MobUILoadSaveManager.Singleton.GetRPGLevel().ToString(), stats["Level"]);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J21_Playscape_WalletCatalogGamePageAnalyticsInitAndExit()
	{
		Launch();
		LoadScene("Daily", () => {
			Make("MoreGames", typeof(BoxCollider), typeof(MoreGamesButtonBehavior));
			Make("Exit", typeof(BoxCollider), typeof(ExitButton));
			Make("Missions", typeof(BoxCollider), typeof(GoToMission));
			Make("Free", typeof(BoxCollider), typeof(FreePlayscapeCoinButtonBehaviour));
			Make("Catalog", typeof(TestCatalogBehaviour));
			Make("Community", typeof(DebugCommunityBehaviour));
		});
		Playscape.Calls.Clear();
		Click("MoreGames");
		Click("MoreGames");
		Click("Exit");
		Click("Missions");
		Host.PressButton("Catalog");
		Host.PressButton("Show");
		Host.Frames(1);
		Assert.Equal(new[] { "analytics:custom/MoreGames", "showCatalog", "showCatalog", "showPage", "analytics:custom/Missions/Launched", "showCatalog", "showCatalog" }, Playscape.Calls);

		Click("Free");
		Click("Free");
		Assert.Equal(200, PlayscapePlugin.Singleton.UpdatePlayscapeCoins());
		Assert.Null(Buy("player.consumable.potions"));
		Assert.Null(Buy("player.consumable.potions"));
		Assert.Equal(3, MobUILoadSaveManager.Singleton.GetElement<int>("player.consumable.potions"));
		Assert.Equal(190, PlayscapePlugin.Singleton.UpdatePlayscapeCoins());

		var results = new List<string>();
		PlayscapePlugin.Singleton.Initialize(results.Add);
		PlayscapeManager.InitResult("SUCCESS");
		PlayscapePlugin.Singleton.Exit();
		Assert.Equal(new[] { "SUCCESS" }, results);
		Assert.Equal("onGameExit", Playscape.Calls.Last());
		Assert.Empty(Errors());
	}

	[Fact]
	public void Playscape_ChargeWithShortBalanceFailsAndSpendsNothing()
	{
		Launch();
		PlayscapePlugin.Singleton.DepositPlayscapeCoins(7);
		PlayscapePlugin.Singleton.UpdatePlayscapeCoins();
		MobUIStoreItem potion = MobUIStoreManager.Singleton.GetItemLocalData("player.consumable.potions");
		Assert.True(MobUIStoreManager.Singleton.IsAvaible(potion));
		Assert.Null(Buy("player.consumable.potions"));
		Assert.Equal(2, PlayscapePlugin.Singleton.UpdatePlayscapeCoins());
		Assert.False(MobUIStoreManager.Singleton.IsAvaible(potion));
		Assert.Equal("playscape coin error", Buy("player.consumable.potions"));
		Assert.Equal(2, MobUILoadSaveManager.Singleton.GetElement<int>("player.consumable.potions"));
		Assert.Equal(2, PlayscapePlugin.Singleton.UpdatePlayscapeCoins());
		Assert.Empty(Errors());
	}
}
