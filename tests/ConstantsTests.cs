using System.Collections;
using MobUI.JSONParser;
using MobUI.Manager;
using UnityEngine;
using Xunit;

public class ConstantsTests : GameTest
{
	[Fact]
	public void J24_ConstantsAndText_ReadDottedPathsAndLocalizeLabels()
	{
		Assert.Equal(20, MobUIConstantsManager.Singleton.GetElement<int>("constants", "starReward.2"));
		Assert.Equal(2f, MobUIConstantsManager.Singleton.Height);
		Assert.True(MobUIConstantsManager.Singleton.Contains("plugins", "General.version"));
		Assert.False(MobUIConstantsManager.Singleton.Contains("plugins", "General.nothing"));

		UILabel label = null;
		LoadScene("Menu", () => {
			label = Make("Title").AddComponent<UILabel>();
			label.text = "loading";
			label.gameObject.AddComponent<LocalizeStaticLabelBehaviour>();
		});
		Assert.Equal("Loading...", label.text);
	}

	[Fact]
	public void CollectionsExtension_PathsThroughArraysDottedKeysAndMissingElements()
	{
		var constants = MobUIConstantsManager.Singleton;
		Assert.Equal("candyLevel.2.3", constants.GetElement<string>("levels", "worlds.1.levels.2"));
		Assert.Equal(6, constants.GetElement<int>("levels", "worlds.1.starsToUnlock"));
		Assert.Equal(2, constants.GetElement<int>("default", "player.consumable.bombs"));
		Assert.True(constants.GetElement<bool>("default", "worlds.0.levels.0.unlocked"));
		Assert.False(constants.Contains("rpg", "levels.9"));
		Assert.False(constants.Contains("levels", "worlds.0.name.first"));
		Assert.False(constants.Contains("levels", "worlds.9.name"));
		Assert.False(constants.Contains("levels", "worlds.first.name"));
		Assert.Equal("Element rpg.levels.9 not found", Assert.Throws<System.Exception>(() => constants.GetElement<int>("rpg", "levels.9")).Message);

		var list = new ArrayList { 1, "two", new Hashtable { { "a.b", new ArrayList { true } } } };
		string json = list.toJson();
		Assert.True(json.arrayListFromJson().GetElement<bool>("2.a.b.0"));
		Assert.Equal("two", new Hashtable { { "list", list } }.toJson().hashtableFromJson().GetElement<string>("list.1"));
		Assert.Null(json.hashtableFromJson());
		Assert.Null("{broken".hashtableFromJson());
	}
}
