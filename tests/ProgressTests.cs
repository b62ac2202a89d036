using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BH02.Mission;
using MobUI.JSONParser;
using MobUI.Manager;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	static string prefsFile;

	public override void Dispose()
	{
		base.Dispose();
		if (prefsFile != null)
			File.Delete(prefsFile);
		prefsFile = null;
	}

	// A save file on disk, so a restart of the game keeps what it saved.
	static string UsePrefsFile()
	{
		string path = Path.Combine(Path.GetTempPath(), "t6_" + Guid.NewGuid().ToString("N") + ".json");
		Host.PlayerPrefsPath = path;
		return prefsFile = path;
	}

	// The game starts again: engine, singletons and plug-ins afresh, the save file reloaded.
	static void Restart(string prefs)
	{
		new ProgressTests();
		if (prefs != null)
			Host.PlayerPrefsPath = prefs;
	}

	// A mission as the game saves it: its json from Data/Missions with its id and progress.
	internal static Hashtable Saved(string id, int current)
	{
		Hashtable data = (Resources.Load("Data/Missions/" + id) as TextAsset).text.hashtableFromJson();
		data["id"] = id;
		data["current"] = current;
		return data;
	}

	static Hashtable H(params object[] kv)
	{
		var h = new Hashtable();
		for (int i = 0; i < kv.Length; i += 2)
			h[kv[i]] = kv[i + 1];
		return h;
	}

	[Fact]
	public void J14_Missions_RestoredAdvancedCompletedAndSkippedInStore()
	{
		string prefs = UsePrefsFile();
		MobUILoadSaveManager.Singleton.SetElement("currentMissions", new ArrayList { Saved("collect/candy10", 9), Saved("lose/once", 0) }.toJson());
		var system = MissionSystem.Singleton;
		var missions = system.CurrentMissions.ToList();
		Assert.Equal(new[] { "collect/candy10", "lose/once" }, missions.Take(2).Select(m => m.Id));
		Assert.Contains(missions[2].GroupID, new[] { "walk", "combo" });
		Assert.Equal("Collect 9/10 candies", missions[0].Description);

		var done = new List<string>();
		system.Listeners.Add(m => done.Add(m.Id));
		system.SendEvent(MissionActionType.CollectCoin);
		system.SendEvent(MissionActionType.Die);
		system.SendEvent(MissionActionType.Die);
		system.SendEvent(MissionActionType.CollectCoin);
		Assert.Equal(new[] { "collect/candy10", "lose/once" }, done);
		Assert.Equal("Collect 10/10 candies", missions[0].Description);
		Assert.False(missions[2].IsComplete);

		MobUILoadSaveManager.Singleton.SetGold(60);
		var store = MobUIStoreManager.Singleton;
		var item = store.GetItemLocalData("mission.3");
		Assert.Equal(50 * missions[2].Stars, item.Price);
		Assert.Equal(missions[2].Description, item.DisplayDescription);
		Assert.False(item.HasItem);
		Assert.True(store.IsAvaible(item));
		store.StartTransaction(item, () => store.FinishTransaction(item), null);
		Assert.Equal(10, MobUILoadSaveManager.Singleton.GetGold());
		Assert.True(item.HasItem);
		Assert.False(store.IsAvaible(store.GetItemLocalData("mission.1")));

		Restart(prefs);
		var reloaded = MissionSystem.Singleton.CurrentMissions;
		Assert.Equal(missions.Select(m => m.Id), reloaded.Select(m => m.Id));
		Assert.All(reloaded, m => Assert.True(m.IsComplete));
		Assert.Equal("Collect 10/10 candies", reloaded[0].Description);
		Assert.Empty(Errors());
	}

	[Fact]
	public void MissionSystem_FiltersByLevelStarsAndGroup_PrefersUnseen_DropsGoneSavedMissions()
	{
		var firsts = new HashSet<string>();
		for (int seed = 0; seed < 12; seed++)
		{
			Restart(null);
			UnityEngine.Random.seed = seed;
			MobUILoadSaveManager.Singleton.SetElement("missionseen", new ArrayList { "collect/candy10", "walk/steps50" }.toJson());
			var ids = MissionSystem.Singleton.CurrentMissions.Select(m => m.Id).ToList();
			Assert.Equal(new[] { "combo/candies3", "lose/once" }, ids.Take(2).OrderBy(i => i));
			Assert.Contains(ids[2], new[] { "collect/candy10", "walk/steps50" });
			firsts.Add(ids[0]);
		}
		Assert.Equal(2, firsts.Count);

		Restart(null);
		MobUILoadSaveManager.Singleton.SetRPGLevel(2);
		var level2 = MissionSystem.Singleton.CurrentMissions;
		Assert.Equal("head/cap", level2[0].Id);
		Assert.Equal(4, level2.Sum(m => m.Stars));
		Assert.Equal(3, level2.Select(m => m.GroupID).Distinct().Count());
		UnityEngine.Random.seed = 1;
		Assert.Equal(2, MissionSystem.Singleton.ChangeMission(level2[0]).Stars);
		Assert.Equal(4, level2.Sum(m => m.Stars));

		Restart(null);
		var gone = Saved("lose/once", 0);
		gone["id"] = "gone/old";
		var unlocalized = Saved("walk/steps50", 3);
		unlocalized["description"] = "mission.gone";
		MobUILoadSaveManager.Singleton.SetElement("currentMissions", new ArrayList { gone, Saved("combo/candies3", 2), unlocalized }.toJson());
		var kept = MissionSystem.Singleton.CurrentMissions;
		Assert.Equal(3, kept.Count);
		Assert.Equal("combo/candies3", kept[0].Id);
		Assert.DoesNotContain(kept, m => m.Id == "gone/old" || m.DescriptionId == "mission.gone");
		string resaved = MobUILoadSaveManager.Singleton.GetElement<string>("currentMissions");
		Assert.DoesNotContain("gone/old", resaved);
		Assert.DoesNotContain("mission.gone", resaved);

		// no other mission passes the filters: the current one stays
		Restart(null);
		MobUIConstantsManager.Singleton.GetElement<ArrayList>("missions", "list").RemoveRange(1, 7);
		var only = MissionSystem.Singleton.CurrentMissions;
		Assert.Equal(new[] { "collect/candy10" }, only.Select(m => m.Id));
		Assert.Same(only[0], MissionSystem.Singleton.ChangeMission(only[0]));
	}

	[Fact]
	public void MissionConstraints_EachKindChecksItsOwnValue()
	{
		Func<Hashtable, IMissionConstraint> make = MissionFactory.MakeConstraint;
		var height = make(H("type", "Height", "value", 3.0));
		Assert.False(height.Check(H("height", 3.0)));
		Assert.True(height.Check(H("height", 3.5)));
		Assert.False(height.Check(H("distance", 9.0)));
		Assert.False(height.Check(null));
		var distance = make(H("type", "Distance", "value", 4.0));
		Assert.True(distance.Check(H("distance", 4.0)));
		Assert.False(distance.Check(H("distance", 3.9)));
		var less = make(H("type", "LessDistance", "value", 4.0));
		Assert.True(less.Check(H("distance", 4.0)));
		Assert.False(less.Check(H("distance", 4.1)));
		var duration = make(H("type", "Duration", "value", 10.0));
		Assert.False(duration.Check(H("duration", 10.0)));
		Assert.True(duration.Check(H("duration", 11.0)));
		var powerup = make(H("type", "Powerup", "value", "potions"));
		Assert.True(powerup.Check(H("powerup", "potions")));
		Assert.False(powerup.Check(H("powerup", "bombs")));
		var interval = make(H("type", "DistanceInterval", "begin", 4.0, "end", 10.0));
		Assert.True(interval.Check(H("distance", 4.0)) && interval.Check(H("distance", 10.0)));
		Assert.False(interval.Check(H("distance", 3.0)) || interval.Check(H("distance", 10.5)));
		var region = make(H("type", "Region", "value", "shop"));
		Assert.True(region.Check(H("region", "shop")));
		Assert.False(region.Check(H("region", "park")));
		var head = make(H("type", "Head", "value", "cap"));
		Assert.True(head.Check(H("Head", "cap")));
		Assert.False(head.Check(H("Head", "crown")) || head.Check(H("head", "cap")));

		var outside = make(H("type", "OutDistance", "value", 2.0));
		Assert.False(outside.Check(H("distance", 5.0)));
		Assert.False(outside.Check(H("distance", 1.0)));
		Assert.True(outside.Check(H("distance", 5.0)));
		Assert.False(outside.Check(H("distance", 5.0)));
		outside.Check(H("distance", 1.0));
		outside.Reset();
		Assert.False(outside.Check(H("distance", 5.0)));

		var stay = make(H("type", "LessDistanceWithDuration", "distance", 2.0, "duration", 1.0));
		Assert.False(stay.Check(H("distance", 1.0)));
		Host.Frames(15);
		Assert.False(stay.Check(H("distance", 1.0)));
		Host.Frames(16);
		Assert.True(stay.Check(H("distance", 1.0)));
		Assert.True(stay.Check(H("distance", 5.0)));
		Assert.False(stay.Check(H("distance", 5.0)));

		var far = MissionFactory.MakeMission(Saved("distance/far20", 0));
		Assert.False(far.SendEvent(MissionActionType.WalkPerfectly, H("distance", 12.0, "steps", 5.0)));
		Assert.False(far.SendEvent(MissionActionType.WalkPerfectly, H("distance", 6.0, "steps", 5.0)));
		Assert.Equal("Walk 5/20 tiles in long runs", far.Description);
		Assert.True(far.SendEvent(MissionActionType.WalkPerfectly, H("distance", 4.0, "steps", 15.0)));
	}

	[Fact]
	public void J15_Achievements_UnlockOnceWithBadgeAndPopup()
	{
		string prefs = UsePrefsFile();
		GameObject prefab = Host.Prefab("AchievementPopup");
		var title = Make(prefab, "Title").AddComponent<UILabel>();
		var sprite = Make(prefab, "Sprite").AddComponent<UISprite>();
		var face = prefab.AddComponent<AchievementInterface>();
		face.AchievementTitle = title;
		face.AchievementSprite = sprite;
		GameObject popups = null;
		LoadScene("Game", () => {
			popups = Make("UI/Popups", typeof(PopupControlBehaviour));
			popups.GetComponent<PopupControlBehaviour>().AchievementPopup = prefab;
		});

		// unlocked before the popup control's first frame
		var manager = AchievementManager.Singleton;
		manager.IncreaseProgress(Achievement.Type.COMPLETELEVEL, 1, H("targetLevel", 1));
		manager.IncreaseProgress(Achievement.Type.COMPLETELEVEL, 1, H("targetLevel", 1));
		manager.IncreaseProgress(Achievement.Type.COMPLETELEVEL, 1, H("targetLevel", 2));
		for (int i = 0; i < 3; i++)
			manager.IncreaseProgress(Achievement.Type.THREESTAR);
		manager.IncreaseProgress(Achievement.Type.ITEM, 1, H("targetItem", "bombs"));
		Assert.Equal(new[] { "boom", "genius", "outofthefryingpan", "veteran" }, Playscape.Badges.OrderBy(b => b));
		Assert.Equal(4, Playscape.Calls.Count(c => c.EndsWith("/Unlocked")));
		Assert.Contains("analytics:custom/Achievement4/Unlocked", Playscape.Calls);
		Assert.Equal("3", MobUILoadSaveManager.Singleton.GetElement<string>("master.currentProgress"));

		var shown = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			Host.Frames(1);
			var live = popups.GetComponentInChildren<AchievementInterface>();
			shown.Add(live.AchievementTitle.text + "/" + live.AchievementSprite.spriteName);
			Host.Frames(170);
		}
		Assert.Equal(new[] { "Boom!/boom", "Veteran/veteran", "Genius/genius", "Out of the Frying Pan/outofthefryingpan" }, shown);
		Assert.Equal(0, popups.transform.childCount);

		Restart(prefs);
		AchievementManager.Singleton.IncreaseProgress(Achievement.Type.THREESTAR);
		AchievementManager.Singleton.IncreaseProgress(Achievement.Type.COMPLETELEVEL, 1, H("targetLevel", 1));
		Assert.Empty(Playscape.Badges);
		Assert.Equal("4", MobUILoadSaveManager.Singleton.GetElement<string>("master.currentProgress"));

		var bar = Make("Bar", typeof(UIAnchor), typeof(AchievementBarBehaviour));
		var barLabel = Make(bar, "Label", typeof(UILabel)).GetComponent<UILabel>();
		Make(bar, "Image");
		bar.GetComponent<AchievementBarBehaviour>().Show(new Texture2D(80, 80), "Genius");
		Assert.Equal("Genius", barLabel.text);
		Host.Frames(60);
		Assert.True(bar == null);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J25_SaveData_KeepsProgressCurrenciesAndItemsAcrossRestart()
	{
		string prefs = UsePrefsFile();
		var save = MobUILoadSaveManager.Singleton;
		Assert.Equal(0, save.GetGold());
		Assert.Equal(2, RENVINIXLoadSaveManager.GetConsumableBombAmount());
		Assert.Equal(1, RENVINIXLoadSaveManager.GetConsumablePotionAmount());
		Assert.True(save.IsLevelUnlocked(0, 0));
		Assert.False(save.IsLevelUnlocked(0, 1));

		save.SetGold(120);
		save.SetBucks(7);
		save.SetTempElement("candy", 3);
		save.SetCurrentWorld(0);
		save.SetCurrentLevel(0);
		save.FinishLevel(0, 0, 2);
		save.FinishLevel(0, 0, 1);
		save.SetCurrentLevel(1);
		save.FinishLevel(0, 1, 3);
		save.SetLastPlay(0, 1);
		save.InsertFreeSpin();
		save.InsertFreeSpin(2);
		save.SaveToday();
		save.AddRPGLevel();
		save.SetRPGLevelStars(2);
		save.SetAds(false);
		RENVINIXLoadSaveManager.AddCoins(30);
		Assert.False(RENVINIXLoadSaveManager.SpendCoinAmount(40));
		Assert.True(RENVINIXLoadSaveManager.SpendCoinAmount(10));
		RENVINIXLoadSaveManager.AddCoins(-5);
		RENVINIXLoadSaveManager.AddConsumableBombAmount(1);
		RENVINIXLoadSaveManager.SpendConsumableBomb();
		RENVINIXLoadSaveManager.SpendConsumableBomb();
		RENVINIXLoadSaveManager.SpendConsumablePotion();
		RENVINIXLoadSaveManager.BuyDurableItem("TIME_MACHINE");
		RENVINIXLoadSaveManager.SetWorldInfo(1, new WorldSaveInfo { UnlockBought = true });

		Restart(prefs);
		save = MobUILoadSaveManager.Singleton;
		Assert.Equal(120, save.GetGold());
		Assert.Equal(7, save.GetBucks());
		Assert.False(save.ContainsTemp("candy"));
		Assert.Equal(2, save.GetStarsLevel(0, 0));
		Assert.Equal(3, save.GetStarsLevel(0, 1));
		Assert.Equal(5, save.GetTotalAcquiredStarsGame());
		Assert.True(save.IsLevelUnlocked(0, 1) && save.IsLevelUnlocked(0, 2));
		Assert.False(save.IsLevelUnlocked(1, 0));
		Assert.Equal(new[] { 0, 2 }, save.GetLastUnlockedLevel());
		Assert.Equal(new[] { 1, 2 }, save.GetLastPlay());
		Assert.Equal(3, save.GetElement<int>("spins"));
		Assert.InRange(save.GetRemainTime().TotalMinutes, 29, 30);
		Assert.False(save.CheckDailyAvailable());
		Assert.Equal(2, save.GetRPGLevel());
		Assert.Equal(2, save.GetRPGLevelStars());
		Assert.False(save.HasAds());
		Assert.Equal(20, RENVINIXLoadSaveManager.GetCoinAmount());
		Assert.Equal(1, RENVINIXLoadSaveManager.GetConsumableBombAmount());
		Assert.Equal(0, RENVINIXLoadSaveManager.GetConsumablePotionAmount());
		Assert.True(RENVINIXLoadSaveManager.HasTimeMachine());
		Assert.False(RENVINIXLoadSaveManager.HasEinsteinSpeed());
		Assert.True(RENVINIXLoadSaveManager.GetWorldInfo(1).UnlockBought);
		Assert.False(RENVINIXLoadSaveManager.GetWorldInfo(0).UnlockBought);
	}
}
