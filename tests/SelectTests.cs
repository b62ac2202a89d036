using System.Linq;
using MobUI.Manager;
using UnityEngine;
using Xunit;

public class SelectTests : GameTest
{
	static DragPanedPagedIndexerBehaviour Indexer(GameObject root)
	{
		var indexer = Make(root, "Indexer", typeof(DragPanedPagedIndexerBehaviour));
		Make(indexer, "Base", typeof(UITiledSprite));
		Make(indexer, "Element", typeof(UISprite));
		return indexer.GetComponent<DragPanedPagedIndexerBehaviour>();
	}

	static void SelectWorldScene()
	{
		var root = Make("SelectWorld", typeof(GameStartBehaviour));
		Make(root, "UnlockBar/Button", typeof(SelectWorldUnlockButtonBehaviour));
		var indexer = Indexer(root);
		var panel = Make(root, "Panel", typeof(UIPanel), typeof(UIDraggablePanel));
		panel.AddComponent<BH03OpenLastWorldBehaviour>().Indexer = indexer;
		Make(panel, "Grid", typeof(UIGrid)).GetComponent<UIGrid>().cellWidth = 700f;
		for (int i = 0; i < 2; i++)
		{
			var w = Make(panel, "Grid/World" + i, typeof(UIDragPanelContents));
			Make(w, "Title", typeof(UILabel));
			Make(w, "Locked/Label", typeof(UILabel));
			Make(w, "Unlocked/Stars/Text", typeof(UILabel));
			Make(w, "Unlocked/PlayButton", typeof(SelectWorldPlayButtonBehaviour));
			w.AddComponent<SelectWorldWorldElementBehaviour>().Index = i;
			w.AddComponent<DragPanelPager>().indexer = indexer;
		}
		Make(root, "Total", typeof(UILabel), typeof(BH03TotalStarsWorld));
		Make(root, "Back", typeof(SelectWorldBackButtonBehaviour));
	}

	static SelectLevelButtonControllerBehaviour ButtonPrefab(string name, bool time)
	{
		var b = Host.Prefab(name);
		Make(b, "Locked");
		Make(b, "Unlocked", typeof(BH03SelectLevelButtonBehaviour));
		Make(b, "Unlocked/Label", typeof(UILabel));
		for (int i = 0; i < 3; i++)
		{
			Make(b, "Unlocked/Stars/" + i + "/Empty");
			Make(b, "Unlocked/Stars/" + i + "/Filled");
		}
		if (time)
			Make(b, "Clock");
		b.AddComponent<UIDragPanelContents>();
		b.AddComponent<DragPanelPager>();
		return b.AddComponent<SelectLevelButtonControllerBehaviour>();
	}

	static void SelectLevelScene(int perPage)
	{
		var root = Make("SelectLevel", typeof(LastPlayedWorldSaveStateBehaviour));
		Make(root, "Title", typeof(UILabel), typeof(SelectLevelTitleLabelBehaviour));
		Make(root, "Progress", typeof(UILabel), typeof(SelectLevelProgressLabelBehaviour));
		Make(root, "Back", typeof(SelectLevelBackButtonBehaviour));
		var indexer = Indexer(root);
		var grid = Make(root, "Panel", typeof(UIPanel), typeof(UIDraggablePanel));
		var g = Make(grid, "Grid", typeof(UIGrid)).AddComponent<BH03SelectLevelGridBehaviour>();
		g.ButtonPrefab = ButtonPrefab("LevelButton", false);
		g.TimeButtonPrefab = ButtonPrefab("TimeLevelButton", true);
		g.PagePrefab = Host.Prefab("Page").AddComponent<UIGrid>();
		g.Indexer = g.DragPanedPagedIndexer = indexer;
		g.ElementsPage = perPage;
	}

	static int FilledStars(string button)
	{
		return Enumerable.Range(0, 3).Count(i => GameObject.Find(button + "/Unlocked/Stars/" + i + "/Filled") != null);
	}

	static void DragToSecondWorld()
	{
		var world0 = GameObject.Find("World0");
		NGUIHost.Press(world0, true);
		NGUIHost.Drag(world0, new Vector2(-500f, 0f));
		NGUIHost.Press(world0, false);
		Host.Frames(60);
	}

	[Fact]
	public void J5_SelectWorld_ShowsWorldsPagesBuysOpensAndReturns()
	{
		Save.SetCurrentStarsLevel(0, 0, 3);
		Save.SetCurrentStarsLevel(0, 1, 2);
		GoogleIAB.AddProduct("com.example.candymaze.world2", "$0.99", "Candy Shop Heist");
		GoogleIAB.SetPaid("com.example.candymaze.world2");
		Host.RegisterScene("SelectLevel", () => Make("SelectLevel", typeof(LastPlayedWorldSaveStateBehaviour)).AddComponent<SelectLevelBackButtonBehaviour>());
		LoadScene("SelectWorld", SelectWorldScene);
		Host.Frames(2);

		Assert.Equal("Pet Shop Escape", GameObject.Find("World0/Title").GetComponent<UILabel>().text);
		Assert.Equal("Candy Shop Heist", GameObject.Find("World1/Title").GetComponent<UILabel>().text);
		Assert.Equal("5/150", GameObject.Find("World0/Unlocked/Stars/Text").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("World1/Unlocked"));
		Assert.Equal("6", GameObject.Find("World1/Locked/Label").GetComponent<UILabel>().text);
		Assert.Equal("Total: 5", GameObject.Find("Total").GetComponent<UILabel>().text);

		DragToSecondWorld();
		var panel = GameObject.Find("SelectWorld/Panel");
		Assert.Equal(-700f, panel.transform.localPosition.x, 1);
		Assert.Equal(1, GameObject.Find("Indexer").GetComponent<DragPanedPagedIndexerBehaviour>().Position);
		var unlock = GameObject.Find("UnlockBar/Button").GetComponent<SelectWorldUnlockButtonBehaviour>();
		Assert.True(unlock.Enabled);
		Assert.Equal(1, unlock.WorldIndex);

		Click(unlock.gameObject);
		Host.Frames(3);
		Assert.True(GoogleIAB.IsOwned("com.example.candymaze.world2"));
		Assert.True(Save.IsWorldUnlocked(1));
		Assert.Null(GameObject.Find("World1/Locked"));
		Assert.Equal("0/9", GameObject.Find("World1/Unlocked/Stars/Text").GetComponent<UILabel>().text);
		Assert.False(unlock.Enabled);

		Click("World1/Unlocked/PlayButton");
		Host.Frames(2);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal(1, Save.GetCurrentWorld());
		Assert.Equal(1, Save.GetElement<int>("lastWorldPlayed"));

		Click("SelectLevel");
		Host.Frames(2);
		Assert.Equal("SelectWorld", Application.loadedLevelName);
		panel = GameObject.Find("SelectWorld/Panel");
		Assert.Equal(-700f, panel.transform.localPosition.x);
		Assert.Equal(700f, panel.GetComponent<UIPanel>().clipRange.x);
		Assert.Equal(1, GameObject.Find("Indexer").GetComponent<DragPanedPagedIndexerBehaviour>().Position);

		Click("SelectWorld/Back");
		Host.Frames(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J6_SelectLevel_PagesLockedStarredButtonsStartLevels()
	{
		Save.SetCurrentWorld(0);
		Save.UnlockLevel(0, 1, true);
		Save.SetCurrentStarsLevel(0, 0, 3);
		Save.SetCurrentStarsLevel(0, 1, 1);
		Save.SetLastPlay(0, 2);
		LoadScene("SelectLevel", () => SelectLevelScene(2));
		Host.Frames(2);

		Assert.Equal("1. Pet Shop Escape", GameObject.Find("SelectLevel/Title").GetComponent<UILabel>().text);
		Assert.Equal("4/150", GameObject.Find("SelectLevel/Progress").GetComponent<UILabel>().text);
		Assert.Equal(-768f, GameObject.Find("SelectLevel/Panel").transform.localPosition.x);
		Assert.Equal(1, GameObject.Find("SelectLevel/Indexer").GetComponent<DragPanedPagedIndexerBehaviour>().Position);
		Assert.NotNull(GameObject.Find("Grid/Page 0/01"));
		Assert.NotNull(GameObject.Find("Grid/Page 0/02"));
		Assert.NotNull(GameObject.Find("Grid/Page 1/03/Clock"));
		Assert.Null(GameObject.Find("Grid/Page 0/02/Clock"));
		Assert.Equal("01", GameObject.Find("Page 0/01/Unlocked/Label").GetComponent<UILabel>().text);
		Assert.Equal(3, FilledStars("Page 0/01"));
		Assert.Equal(1, FilledStars("Page 0/02"));
		Assert.NotNull(GameObject.Find("Page 1/03/Locked"));
		Assert.Null(GameObject.Find("Page 1/03/Unlocked"));

		Click("Page 0/02/Unlocked");
		Host.Frames(2);
		Assert.Equal("GenericLevel", Application.loadedLevelName);
		Assert.Equal(1, Save.GetCurrentLevel());
		Assert.Contains("analytics:custom/Level2/Started/Coins0/Bucks0", Playscape.Calls);

		LoadScene("SelectLevel", () => SelectLevelScene(2));
		Host.Frames(2);
		Click("Page 0/01/Unlocked");
		Host.Frames(2);
		Assert.Equal("CutsceneScene", Application.loadedLevelName);
		Assert.Equal(0, Save.GetCurrentLevel());

		LoadScene("SelectLevel", () => SelectLevelScene(2));
		Host.Frames(2);
		Click("SelectLevel/Back");
		Host.Frames(2);
		Assert.Equal("SelectWorld", Application.loadedLevelName);
		Assert.Empty(Errors());
	}

	[Fact]
	public void SelectLevel_GridsRoundPagesUpAndOldButtonLoadsGame()
	{
		Save.UnlockWorld(1, true);
		Save.SetCurrentWorld(1);
		LoadScene("SelectLevel", () =>
		{
			var g = Make("Panel", typeof(UIPanel), typeof(UIDraggablePanel)).AddComponent<UIGrid>().gameObject.AddComponent<SelectLevelGridBehaviour>();
			var b = Host.Prefab("LevelButton");
			Make(b, "Locked");
			Make(b, "Unlocked", typeof(SelectLevelButtonBehaviour));
			Make(b, "Unlocked/Label", typeof(UILabel));
			for (int i = 0; i < 3; i++)
			{
				Make(b, "Unlocked/Stars/" + i + "/Empty");
				Make(b, "Unlocked/Stars/" + i + "/Filled");
			}
			b.AddComponent<UIDragPanelContents>();
			b.AddComponent<DragPanelPager>();
			g.ButtonPrefab = b.AddComponent<SelectLevelButtonControllerBehaviour>();
			g.PagePrefab = Host.Prefab("Page").AddComponent<UIGrid>();
			g.ElementsPage = 3;
		});
		Host.Frames(2);
		Assert.Equal(1, GameObject.Find("Panel").transform.childCount);
		Assert.NotNull(GameObject.Find("Page 0/03/Unlocked"));
		Click("Page 0/03/Unlocked");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(2, Save.GetCurrentLevel());

		LoadScene("SelectLevel", () => SelectLevelScene(3));
		Host.Frames(1);
		Assert.Equal(1, GameObject.Find("SelectLevel/Panel/Grid").transform.childCount);
		Assert.Empty(Errors());
	}

	[Fact]
	public void SelectWorld_UnpaidUnlockKeepsTheWorldLocked()
	{
		GoogleIAB.AddProduct("com.example.candymaze.world2", "$0.99", "Candy Shop Heist");
		LoadScene("SelectWorld", SelectWorldScene);
		Host.Frames(2);
		DragToSecondWorld();
		var unlock = GameObject.Find("UnlockBar/Button").GetComponent<SelectWorldUnlockButtonBehaviour>();
		Click(unlock.gameObject);
		Host.Frames(3);
		Assert.False(GoogleIAB.IsOwned("com.example.candymaze.world2"));
		Assert.False(Save.IsWorldUnlocked(1));
		Assert.NotNull(GameObject.Find("World1/Locked"));
		Assert.True(unlock.Enabled);
		Assert.Contains("analytics:custom/Price1/Store/Src1/Purchase2/UnlockThisWorld/Coins0/Bucks0", Playscape.Calls);
		Assert.Empty(Errors());
	}

	[Fact]
	public void SelectLevel_DeviceBackClosesStoreThenPopupThenLeaves()
	{
		LoadScene("SelectLevel", () =>
		{
			var back = Make("Back").AddComponent<SelectLevelBackButtonBehaviour>();
			back.store = Make("StoreButton").AddComponent<StoreButtonBehaviour>();
			back.ConfigPopup = Make("Config").AddComponent<UIPanel>();
		});
		Click("StoreButton");
		Assert.True(GameObject.Find("StoreButton").GetComponent<StoreButtonBehaviour>().AtStore);
		Escape();
		Assert.False(GameObject.Find("StoreButton").GetComponent<StoreButtonBehaviour>().AtStore);
		Assert.NotNull(GameObject.Find("Config"));
		Escape();
		Assert.Null(GameObject.Find("Config"));
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Escape();
		Assert.Equal("SelectWorld", Application.loadedLevelName);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J7_Cutscene_ShowsWorldBeginPictureFadesAndContinues()
	{
		var begin = new[] { new Material(null), new Material(null) };
		var ends = new[] { new Material(null), new Material(null) };
		var backs = new[] { new Material(null), new Material(null) };
		UITexture image = null;
		MeshRenderer back = null;
		UISprite fade = null;
		Host.RegisterScene("CutsceneScene", () =>
		{
			var root = Make("Cutscene", typeof(UIRoot));
			image = Make(root, "Control/Image", typeof(UITexture)).GetComponent<UITexture>();
			Make(root, "Control").AddComponent<CutsceneControlBehaviour>().CutScene = begin.Select((m, i) => new CutSceneWorld { Begin = m, End = ends[i] }).ToArray();
			Make(root, "Button", typeof(CutsceneButtonBehaviour));
			back = Make(root, "Background", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
			back.gameObject.AddComponent<BackgroundTileController>().materials = backs;
			fade = Make(root, "Fade", typeof(UISprite)).GetComponent<UISprite>();
			fade.gameObject.AddComponent<FadeSpriteController>().startDelay = 0.2f;
			Make(root, "Lock/Sprite", typeof(UISprite));
			Make(root, "Lock", typeof(LockAnimationController)).GetComponent<LockAnimationController>().animationFrequencyTime = 0.001f;
		});
		Save.SetCurrentWorld(0);
		Save.SetCurrentLevel(49);
		Application.LoadLevel("Game");
		Click(Make("Next", typeof(BH03WinNextLevelButtonBehaviour)));
		Host.Frames(2);

		Assert.Equal("CutsceneScene", Application.loadedLevelName);
		Assert.Same(begin[1], image.material);
		Assert.Same(backs[1], back.material);
		Assert.True(Save.GetTempElement<bool>("hasCutSceneActived"));
		Assert.Equal(0f, fade.color.a);
		Host.Frames(20);
		Assert.Equal(1f, fade.color.a);
		Assert.NotEqual(0f, GameObject.Find("Cutscene/Lock/Sprite").transform.localRotation.eulerAngles.z);

		Click("Cutscene/Button");
		Assert.Equal("GenericLevel", Application.loadedLevelName);
		Assert.False(Save.GetTempElement<bool>("hasCutSceneActived"));

		Save.SetCurrentWorld(0);
		Save.SetCurrentLevel(0);
		Application.LoadLevel("CutsceneScene");
		Assert.Same(begin[0], image.material);
		Assert.Same(backs[0], back.material);
		Escape();
		Assert.Equal("GenericLevel", Application.loadedLevelName);
		Assert.False(Save.GetTempElement<bool>("hasCutSceneActived"));

		Save.SetCurrentWorld(1);
		Save.SetCurrentLevel(2);
		Application.LoadLevel("CutsceneScene");
		Assert.Same(ends[1], image.material);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J23_Cheats_AddCurrenciesLevelUpUnlockResetAndChangeScene()
	{
		MoPubAndroid.Fill = true;
		Host.RegisterScene("Store", () => { });
		LoadScene("Cheats", () =>
		{
			var root = Make("Cheats", typeof(CheatsEditorBehaviour), typeof(DebugAdsBehaviour), typeof(DebugCommunityBehaviour), typeof(DebugEtceteraBehaviour));
			Make(root, "Gold", typeof(GoldPlusPlus));
			Make(root, "Coin", typeof(CoinPlusplus));
			Make(root, "Bucks", typeof(FreeBucksButtonBehaviour));
			Make(root, "Playscape", typeof(FreePlayscapeCoinButtonBehaviour));
			Make(root, "LevelUp", typeof(LevelUpButtonBehaviour));
			Make(root, "Unlock", typeof(UnlockAllLevelsButtonBehaviour));
			Make(root, "First", typeof(UnlockFirstWorld));
			Make(root, "Reset", typeof(ResetGameButtonBehaviour));
			Make(root, "Menu").AddComponent<ChangeSceneButtonBehaviour>().Scene = "MainMenu";
			Make(root, "Store").AddComponent<ChangeSceneTestBehaviour>().SceneCode = 0;
			Make(root, "Hidden").SetActive(false);
		});
		Host.Frames(1);
		Assert.NotNull(GameObject.Find("Cheats/Hidden"));

		Click("Cheats/Gold");
		Click("Cheats/Coin");
		Click("Cheats/Bucks");
		Click("Cheats/Bucks");
		Click("Cheats/Playscape");
		Click("Cheats/LevelUp");
		Assert.Equal(10000, Save.GetGold());
		Assert.Equal(2000, Save.GetBucks());
		Assert.Equal(100, Playscape.queryCoinBalance());
		Assert.Equal(2, Save.GetRPGLevel());

		Click("Cheats/Unlock");
		Assert.True(Save.IsWorldUnlocked(1));
		Assert.False(Save.IsLevelUnlocked(1, 1));
		Click("Cheats/First");
		Assert.True(Save.IsLevelUnlocked(0, 2));

		Host.PressButton("Web");
		Host.PressButton("Show");
		Host.PressButton("Ads");
		Host.Frames(2);
		Assert.Contains("http://www.google.com", Host.Urls);
		Assert.Contains("showCatalog", Playscape.Calls);
		Assert.Equal(1, MoPubAndroid.InterstitialsShown);

		Click("Cheats/Reset");
		Assert.Equal(0, Save.GetGold());
		Assert.False(Save.IsLevelUnlocked(0, 2));

		Click("Cheats/Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("analytics:custom/MainMenu/Enter", Playscape.Calls);
		Application.LoadLevel("Cheats");
		Click("Cheats/Store");
		Host.Frames(1);
		Assert.Equal("Store", Application.loadedLevelName);
		Assert.Empty(Errors());
	}

	[Fact]
	public void LevelUnlocks_FollowStarsAcrossWorldsAndEndWithTheGame()
	{
		Save.SetCurrentWorld(0);
		Save.SetCurrentLevel(0);
		Save.FinishLevel(0, 0, 2);
		Save.FinishLevel(0, 0, 1);
		Assert.Equal(2, Save.GetStarsLevel(0, 0));
		Assert.True(Save.IsLevelUnlocked(0, 1));
		Assert.False(Save.IsLevelUnlocked(0, 2));

		Save.SetCurrentLevel(49);
		Save.FinishLevel(0, 49, 3);
		Assert.False(Save.IsLevelUnlocked(1, 0));
		Assert.False(Save.IsWorldUnlocked(1));
		Assert.Equal(new[] { 0, 1 }, Save.GetLastUnlockedLevel());

		Save.SetCurrentLevel(0);
		Save.FinishLevel(0, 0, 3);
		Assert.True(Save.IsLevelUnlocked(1, 0));
		Assert.True(Save.IsWorldUnlocked(1));
		Assert.Equal(new[] { 1, 0 }, Save.GetLastUnlockedLevel());

		Save.SetCurrentLevel(49);
		Assert.Equal(1, Save.GetNextWorld());
		Assert.Equal(0, Save.GetNextLevel());
		Save.SetCurrentWorld(1);
		Save.SetCurrentLevel(2);
		Assert.Equal(53, Save.getPlayscapeLevel());
		Assert.Equal(-1, Save.GetNextWorld());
		Assert.Equal(-1, Save.GetNextLevel());
		Save.FinishLevel(1, 2, 1);
		Assert.Equal(1, Save.GetStarsLevel(1, 2));
	}
}
