using System.Collections;
using BH02.Mission;
using MobUI.JSONParser;
using MobUI.Manager;
using UnityEngine;
using Xunit;
using Tile = TileObject.TileType;
using KeyColor = TileObject.KeyLockColor;

public class PlayTests : GameTest
{
	// The GenericLevel scene: popups, the level, its HUD, tutorials, time start, pause, win, lose and challenge screens.
	static void BuildLevel()
	{
		var cam = Make("UI Root/Camera", typeof(Camera)).GetComponent<Camera>();
		var achievement = Host.Prefab("AchievementPopup");
		var popup = achievement.AddComponent<AchievementInterface>();
		popup.AchievementTitle = Make(achievement, "Title").AddComponent<UILabel>();
		popup.AchievementSprite = Make(achievement, "Icon").AddComponent<UISprite>();
		Make("UI Root/Popups", typeof(PopupControlBehaviour)).GetComponent<PopupControlBehaviour>().AchievementPopup = achievement;

		var lm = Make("GameBasics", typeof(LevelManager)).GetComponent<LevelManager>();
		lm.timeLevelStart = Make("UI Root/TimeStart");
		Make(lm.timeLevelStart, "Button", typeof(BoxCollider), typeof(TimeLevelStartButtonBehaviour));
		lm.tutorials = new[] { Make("UI Root/Tutorial1", typeof(UIPanel)), Make("UI Root/Tutorial2", typeof(UIPanel)) };
		foreach (var t in lm.tutorials)
			Make(t, "Ok", typeof(BoxCollider), typeof(TutorialButtonBehaviour));

		var pause = Make("UI Root/Pause", typeof(UIAnchor), typeof(BoxCollider), typeof(BringAnimation), typeof(PausePopupControlBehaviour));
		pause.GetComponent<UIAnchor>().uiCamera = cam;
		Make(pause, "Resume", typeof(BoxCollider), typeof(GamePauseResumeButtonBehaviour));
		Make(pause, "Candy", typeof(UILabel), typeof(PauseCandyCountBehaviour));
		var hud = Make("UI Root/HUD");
		var pauseButton = Make(hud, "Pause", typeof(BoxCollider), typeof(GameHUDPauseButtonBehaviour)).GetComponent<GameHUDPauseButtonBehaviour>();
		pauseButton.pause = pause;
		pauseButton.tutorials = lm.tutorials;
		foreach (var (name, type) in new[] { ("Time", typeof(TimeCounterBehaviour)), ("Bomb", typeof(BombButtonBehaviour)),
			("Potion", typeof(PotionButtonBehaviour)), ("TimeMachine", typeof(TimeMachineButtonBehaviour)) })
		{
			Make(hud, name + "/Background", typeof(UISprite));
			Make(hud, name + "/Label", typeof(UILabel));
			Make(hud, name, typeof(BoxCollider), type);
		}
		var lsc = Make("UI Root/LevelStars", typeof(LevelStarControl)).GetComponent<LevelStarControl>();
		var win = Make("UI Root/Win");
		foreach (var p in new[] { "FacebookFrame", "LeaderboardFrame", "FacebookLikePopup", "LevelInfo/WorldLabel", "LevelInfo/LevelLabel" })
			Make(win, p, typeof(UILabel));
		for (int i = 1; i <= 3; i++)
		{
			Make(hud, "Candy" + i + "/Foreground", typeof(UISprite));
			Make(hud, "Candy" + i, typeof(CandyCountBehaviour)).GetComponent<CandyCountBehaviour>().candyCount = i;
			Make(win, "Star" + i + "/Star/StarEffect", typeof(ParticleSystem));
			Make(win, "Star" + i + "/Star", typeof(UISprite));
			Make(win, "Star" + i, typeof(StarBehaviour)).GetComponent<StarBehaviour>().starNumber = i;
			Make(win, "Coin" + i + "/coin", typeof(UISprite));
			Make(win, "Coin" + i + "/Label", typeof(UILabel), typeof(CoinLabelBehavior)).GetComponent<CoinLabelBehavior>().star = i;
			var coin = Make(win, "Coin" + i, typeof(CoinBehavior)).GetComponent<CoinBehavior>();
			coin.lsc = lsc;
			coin.starNumber = i;
		}
		Make(win, "Next", typeof(BoxCollider), typeof(BH03WinNextLevelButtonBehaviour));
		lm.winControl = win.AddComponent<WinControlBehaviour>();

		var lose = Make("UI Root/Lose");
		foreach (var p in new[] { "Title", "LevelInfo/LevelLabel", "LevelInfo/WorldLabel", "Shop/Label" })
			Make(lose, p, typeof(UILabel));
		Make(lose, "Retry", typeof(BoxCollider), typeof(BH03RetryButtonBehaviour));
		lm.loseControl = lose.AddComponent<LoseControlBehaviour>();

		var challenge = Make("UI Root/Challenge", typeof(Animation), typeof(UILabel));
		challenge.animation.AddClip(new AnimationClip { length = 0.5f }, "BringWinPanel");
		Make(challenge, "Title", typeof(UILabel));
		Make(challenge, "Buttons/Close", typeof(BoxCollider), typeof(BH03CloseChallengePopupButtonBehaviour));
		challenge.AddComponent<ChallengeControlBehaviour>();
		Make("UI Root/BackDevice", typeof(BackDeviceButtonBehaviour)).GetComponent<BackDeviceButtonBehaviour>().Scene = "SelectLevel";
	}

	static LevelManager Play(int world, int level)
	{
		MobUILoadSaveManager.Singleton.SetCurrentWorld(world);
		MobUILoadSaveManager.Singleton.SetCurrentLevel(level);
		Host.RegisterScene("Store", () => Make("StoreRoot"));
		Host.RegisterScene("SelectLevel", () => Make("SelectLevelRoot"));
		LoadScene("GenericLevel", BuildLevel);
		Host.Frames(1);
		return LevelManager.GetInstance();
	}

	static PlayerTileObject Einstein { get { return PlayerBehaviour.Instance.player; } }

	static TileObject At(int x, int y)
	{
		var tile = PlayerBehaviour.Instance.tileMap.tileMap[x, y];
		return tile ? tile : null;
	}

	// A swipe on the board, then frames until Einstein stands still.
	static void Swipe(float x, float y)
	{
		NGUIHost.Drag(PlayerBehaviour.Instance.gameObject, new Vector2(x, y));
		Host.Frames(2);
		for (int i = 0; i < 400 && Einstein.IsWalking(); i++)
			Host.Frames(1);
		Host.Frames(1);
	}

	static void AssertAt(int x, int y)
	{
		Assert.Equal(new Vector2(x, y), Einstein.GetTilePosition());
	}

	static void DropBomb(int x, int y)
	{
		NGUIHost.TouchAt(new Vector3(x, y, 0));
		NGUIHost.Hover(PlayerBehaviour.Instance.gameObject, true);
		NGUIHost.Drag(GameObject.Find("UI Root/HUD/Bomb"), new Vector2(0, 20));
		Host.Frames(1);
	}

	static T Get<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}

	[Fact]
	public void J8_PlayLevel_TutorialAndTimeLimitLevelsPlayedToTheExit()
	{
		var lm = Play(0, 1);
		Assert.NotNull(GameObject.Find("UI Root/Tutorial1"));
		Assert.Null(GameObject.Find("UI Root/Tutorial2"));
		Assert.Null(GameObject.Find("UI Root/TimeStart"));
		Assert.Equal("Game/HUD/time_off", Get<UISprite>("UI Root/HUD/Time/Background").spriteName);
		Swipe(0, 20);
		AssertAt(0, 0);
		Click("UI Root/Tutorial1/Ok");
		Assert.True(lm.IsPlaying);
		Assert.Null(GameObject.Find("UI Root/Tutorial1"));

		Swipe(0, 20);
		AssertAt(0, 4);
		Assert.Equal(2, lm.CandyAmount);
		Assert.True(Get<UISprite>("UI Root/HUD/Candy2/Foreground").enabled);
		Assert.False(Get<UISprite>("UI Root/HUD/Candy3/Foreground").enabled);
		Click("UI Root/HUD/Pause");
		Host.Frames(1);
		Assert.True(lm.OnPauseStatus);
		Assert.Equal("2/3", Get<UILabel>("UI Root/Pause/Candy").text);
		float spent = lm.TimeSpent;
		Swipe(0, -20);
		AssertAt(0, 4);
		Assert.Equal(spent, lm.TimeSpent);
		Click("UI Root/Pause/Resume");
		Host.Frames(15);
		Assert.False(lm.OnPauseStatus);
		Swipe(0, -20);
		AssertAt(0, 0);
		Swipe(20, 0);
		AssertAt(4, 0);
		Assert.Equal(KeyColor.BLUE, Einstein.tileColor);
		Assert.Null(At(1, 0));
		Assert.Null(At(3, 0));
		Assert.Equal(3, lm.CandyAmount);
		Assert.True(lm.victorySaved);
		Assert.True(Get<UISprite>("UI Root/HUD/Candy3/Foreground").enabled);

		lm = Play(0, 2);
		Assert.Equal("Game/HUD/time", Get<UISprite>("UI Root/HUD/Time/Background").spriteName);
		Swipe(20, 0);
		AssertAt(0, 0);
		Click("UI Root/TimeStart/Button");
		Host.Frames(30);
		Assert.InRange(float.Parse(Get<UILabel>("UI Root/HUD/Time/Label").text, System.Globalization.CultureInfo.InvariantCulture), 58.9f, 59.1f);
		Swipe(20, 0);
		AssertAt(4, 0);
		Assert.Equal(Tile.HOLE, At(1, 0).tileType);
		Assert.Equal(0, At(1, 0).level);
		Assert.Equal(3, lm.CandyAmount);
		Swipe(0, 20);
		AssertAt(4, 4);
		Assert.True(Einstein.potionEffect);
		Assert.Null(At(4, 2));
		Assert.True(lm.victorySaved);

		// tutorial panels that start before the level's own Start: a level without tutorial turns none on
		MobUILoadSaveManager.Singleton.SetCurrentLevel(0);
		LoadScene("GenericLevel", () => {
			Make("UI Root/Tutorial1", typeof(BombTutorialBehaviour), typeof(PotionTutorialBehaviour));
			Make("UI Root/Tutorial2", typeof(TimeMachineTutorialBehaviour));
			BuildLevel();
		});
		Host.Frames(1);
		lm = LevelManager.GetInstance();
		Assert.False(lm.UnlimitedBombs || lm.UnlimitedPotions || lm.UnlimitedTimeMachine);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J9_Tools_BombTakesKeyAndLockThenUndoAndPotionUntilStore()
	{
		var lm = Play(1, 0);
		RENVINIXLoadSaveManager.SetElement("player.consumable.bombs", 1);
		Host.Frames(10);
		Assert.Equal("1", Get<UILabel>("UI Root/HUD/Bomb/Label").text);
		Assert.Equal("3", Get<UILabel>("UI Root/HUD/TimeMachine/Label").text);
		Assert.False(Get<BoxCollider>("UI Root/HUD/TimeMachine").enabled);
		Swipe(20, 0);
		AssertAt(5, 0);
		Assert.Equal(KeyColor.PURPLE, Einstein.tileColor);

		Host.PressKey(KeyCode.Mouse0);
		DropBomb(4, 1);
		Assert.NotNull(GameObject.Find("GameBasics/Board/BombHighlight/RightPosition"));
		Host.ReleaseKey(KeyCode.Mouse0);
		Host.Frames(1);
		Assert.Equal(Tile.ACTIVE_BOMB, At(4, 1).tileType);
		Assert.Null(GameObject.Find("GameBasics/Board/BombHighlight"));
		Assert.Equal(0, RENVINIXLoadSaveManager.GetConsumableBombAmount());
		Host.Frames(30);
		Assert.Null(At(4, 1));
		Assert.Null(At(5, 2));
		Assert.Equal(Tile.WALL, At(4, 2).tileType);
		Assert.Equal(KeyColor.NONE, Einstein.tileColor);
		Assert.Equal("Game/HUD/bomb_off", Get<UISprite>("UI Root/HUD/Bomb/Background").spriteName);

		Assert.True(Click("UI Root/HUD/TimeMachine"));
		AssertAt(0, 0);
		Assert.Equal(Tile.KEY, At(2, 0).tileType);
		Assert.Equal(KeyColor.PURPLE, At(5, 2).tileColor);
		Assert.Equal(0, lm.CandyAmount);
		Host.Frames(10);
		Assert.Equal("2", Get<UILabel>("UI Root/HUD/TimeMachine/Label").text);

		Click("UI Root/HUD/Potion");
		Assert.True(Einstein.potionEffect);
		Assert.Equal(0, RENVINIXLoadSaveManager.GetConsumablePotionAmount());
		Click("UI Root/HUD/Potion");
		Assert.NotNull(GameObject.Find("StoreRoot"));
		Assert.Equal("GenericLevel", MobUILoadSaveManager.Singleton.GetTempElement<string>("LastScene"));
		Swipe(0, 20);
		AssertAt(0, 5);
		Assert.Null(At(0, 3));
		Object.Destroy(GameObject.Find("StoreRoot"));
		Host.Frames(30);
		Assert.True(Click("UI Root/HUD/Potion"));
		Assert.NotNull(GameObject.Find("StoreRoot"));
		Object.Destroy(GameObject.Find("StoreRoot"));
		Host.Frames(1);
		NGUIHost.Drag(GameObject.Find("UI Root/HUD/Bomb"), new Vector2(0, 20));
		Assert.NotNull(GameObject.Find("StoreRoot"));

		new GameObject("BombTutorial").AddComponent<BombTutorialBehaviour>();
		Host.Frames(10);
		Assert.Equal("99", Get<UILabel>("UI Root/HUD/Bomb/Label").text);
		DropBomb(3, 1);
		Assert.Equal(Tile.ACTIVE_BOMB, At(3, 1).tileType);
		Assert.Equal(0, RENVINIXLoadSaveManager.GetConsumableBombAmount());
		Assert.Empty(Errors());
	}

	[Fact]
	public void J10_WinOrLose_NewStarsPaidWinScreenNextLoseRetryChallengeAndBack()
	{
		var save = MobUILoadSaveManager.Singleton;
		save.FinishLevel(0, 0, 1);
		save.SetElement<int>("like.showCount", 9);
		save.SetElement("currentMissions", new ArrayList { ProgressTests.Saved("combo/candies3", 0), ProgressTests.Saved("walk/steps50", 0), ProgressTests.Saved("lose/once", 0) }.toJson());
		int gold = save.GetGold();
		var lm = Play(0, 0);
		Assert.Null(GameObject.Find("UI Root/Win"));
		Swipe(20, 0);
		Assert.True(lm.victorySaved);
		Assert.False(lm.IsPlaying);
		Assert.Equal(3, save.GetStarsLevel(0, 0));
		Assert.True(save.IsLevelUnlocked(0, 1));
		Assert.Equal(gold + 50, save.GetGold());
		var missions = MissionSystem.Singleton.CurrentMissions;
		Assert.True(missions[0].IsComplete);
		Assert.Equal("Walk 4/50 tiles", missions[1].Description);
		Assert.Contains("\"current\":4", save.GetElement<string>("currentMissions"));
		Host.Frames(60);
		Assert.Equal("Pet Shop Escape", Get<UILabel>("UI Root/Win/LevelInfo/WorldLabel").text);
		Assert.Equal("Level 1", Get<UILabel>("UI Root/Win/LevelInfo/LevelLabel").text);
		Assert.True(Get<UISprite>("UI Root/Win/Star3/Star").enabled);
		Assert.Null(GameObject.Find("UI Root/Win/Coin1"));
		Assert.True(Get<UISprite>("UI Root/Win/Coin2/coin").enabled);
		Assert.Equal("x30", Get<UILabel>("UI Root/Win/Coin3/Label").text);
		Assert.NotNull(GameObject.Find("UI Root/Win/FacebookLikePopup"));
		Assert.Equal("genius".Localize(), Get<UILabel>("UI Root/Popups/AchievementPopup(Clone)/Title").text);

		Click("UI Root/Win/Next");
		Host.Frames(3);
		lm = LevelManager.GetInstance();
		Assert.Equal(1, save.GetCurrentLevel());
		Assert.Equal(1, lm.CurrentLevel.tutorial);

		lm = Play(0, 2);
		Click("UI Root/TimeStart/Button");
		Host.DeltaTime = 1f;
		Host.Frames(61);
		Host.DeltaTime = 1f / 30f;
		Assert.False(lm.IsPlaying);
		Assert.True(missions[2].IsComplete);
		Assert.Equal("popup.game.lose.title".Localize(), Get<UILabel>("UI Root/Lose/Title").text);
		Assert.Equal("level".Localize() + " 3", Get<UILabel>("UI Root/Lose/LevelInfo/LevelLabel").text);
		Swipe(20, 0);
		AssertAt(0, 0);
		Host.PressKey(KeyCode.Escape);
		Host.Frames(2);
		Host.ReleaseKey(KeyCode.Escape);
		Assert.Equal("GenericLevel", Application.loadedLevelName);
		Click("UI Root/Lose/Retry");
		Host.Frames(3);
		lm = LevelManager.GetInstance();
		Assert.Equal(0f, lm.TimeSpent);
		Assert.Null(GameObject.Find("UI Root/Lose"));

		var challenge = GameObject.Find("UI Root").transform.Find("Challenge").gameObject;
		challenge.SetActiveRecursively(true);
		Click("UI Root/Challenge/Buttons/Close");
		Host.Frames(20);
		Assert.False(challenge.activeSelf);
		Assert.True(lm.victorySaved);
		Assert.NotNull(GameObject.Find("UI Root/Win"));
		Host.PressKey(KeyCode.Escape);
		Host.Frames(2);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Empty(Errors());
	}

	[Fact]
	public void Rules_TheWorldsLastExitShowsItsEndCutsceneThenTheWin()
	{
		var end = new Material(null);
		Host.RegisterScene("CutsceneScene", () =>
		{
			var root = Make("Cutscene", typeof(UIRoot));
			Make(root, "Control/Image", typeof(UITexture));
			Make(root, "Control").AddComponent<CutsceneControlBehaviour>().CutScene = new[] { new CutSceneWorld { End = end } };
			Make(root, "Button", typeof(BoxCollider), typeof(CutsceneButtonBehaviour));
		});
		Play(0, 48);
		Swipe(20, 0);
		Assert.NotNull(GameObject.Find("UI Root/Win"));
		Assert.Null(GameObject.Find("Cutscene"));

		var lm = Play(0, 49);
		Swipe(20, 0);
		Assert.False(lm.victorySaved);
		Assert.Same(end, Get<UITexture>("Cutscene/Control/Image").material);
		Assert.NotNull(GameObject.Find("GameBasics"));
		Click("Cutscene/Button");
		Host.Frames(1);
		Assert.Null(GameObject.Find("Cutscene"));
		Assert.Equal(3, MobUILoadSaveManager.Singleton.GetStarsLevel(0, 49));
		Assert.NotNull(GameObject.Find("UI Root/Win"));

		lm = Play(0, 49);
		Swipe(20, 0);
		Escape();
		Assert.Null(GameObject.Find("Cutscene"));
		Assert.True(lm.victorySaved);
		Assert.Equal("GenericLevel", Application.loadedLevelName);
		Assert.Empty(Errors());
	}

	[Fact]
	public void Rules_RockLockWithoutKeyAndSpentHoleStopEinstein()
	{
		Play(1, 0);
		Swipe(0, 20);
		AssertAt(0, 2);
		Swipe(0, -20);
		DropBomb(2, 1);
		Host.Frames(30);
		Assert.Null(At(2, 0));
		Swipe(20, 0);
		AssertAt(5, 0);
		Assert.Equal(KeyColor.NONE, Einstein.tileColor);
		Swipe(0, 20);
		AssertAt(5, 1);
		Assert.Equal(Tile.LOCK, At(5, 2).tileType);

		Play(1, 1);
		Click("UI Root/Tutorial2/Ok");
		Swipe(0, -20);
		AssertAt(0, 0);
		Assert.Equal(1, At(0, 2).level);
		Swipe(0, 20);
		AssertAt(0, 5);
		Assert.Equal(0, At(0, 2).level);
		Swipe(0, -20);
		AssertAt(0, 3);
		Assert.Empty(Errors());
	}

	[Fact]
	public void Rules_BombsChainAndDropOnlyOnEmptyCellsOfTheBoardInPlay()
	{
		Play(1, 2);
		Assert.Equal(Tile.INACTIVE_BOMB, At(5, 5).tileType);
		Host.Frames(19);
		Assert.Null(At(5, 6));
		Assert.Null(At(6, 5));
		Assert.Equal(Tile.ACTIVE_BOMB, At(5, 5).tileType);
		Host.Frames(30);
		Assert.Null(At(5, 5));
		Assert.Null(At(6, 6));
		Assert.Equal(Tile.EXIT, At(3, 3).tileType);

		DropBomb(3, 0);
		Assert.Null(At(3, 0));
		Click("UI Root/TimeStart/Button");
		DropBomb(1, 0);
		DropBomb(9, 0);
		NGUIHost.TouchAt(new Vector3(3, 0, 0));
		NGUIHost.Hover(PlayerBehaviour.Instance.gameObject, false);
		NGUIHost.Drag(GameObject.Find("UI Root/HUD/Bomb"), new Vector2(0, 20));
		Host.Frames(1);
		Assert.Null(At(3, 0));
		Assert.Equal(Tile.WALL, At(1, 0).tileType);
		Assert.Equal(2, RENVINIXLoadSaveManager.GetConsumableBombAmount());
		DropBomb(3, 0);
		Assert.Equal(Tile.ACTIVE_BOMB, At(3, 0).tileType);
		Assert.Equal(1, RENVINIXLoadSaveManager.GetConsumableBombAmount());
		Assert.Empty(Errors());
	}

	[Fact]
	public void Rules_TimeRunsOutWhileStandingAndOnTheStepToTheExit()
	{
		var lm = Play(1, 2);
		Click("UI Root/TimeStart/Button");
		Swipe(0, 20);
		AssertAt(0, 3);
		Host.DeltaTime = 1f;
		Host.Frames(85);
		Assert.True(lm.IsPlaying);
		Host.Frames(5);
		Host.DeltaTime = 1f / 30f;
		Assert.False(lm.IsPlaying);
		Assert.NotNull(GameObject.Find("UI Root/Lose"));
		Assert.Equal("0.0", Get<UILabel>("UI Root/HUD/Time/Label").text);
		Swipe(20, 0);
		AssertAt(0, 3);
		Assert.False(lm.victorySaved);

		lm = Play(0, 2);
		Click("UI Root/TimeStart/Button");
		Swipe(20, 0);
		Host.DeltaTime = 56.4f - lm.TimeSpent;
		Host.Frames(1);
		Host.DeltaTime = 1f / 30f;
		Swipe(0, 20);
		AssertAt(4, 4);
		Assert.False(lm.IsPlaying);
		Assert.NotNull(GameObject.Find("UI Root/Lose"));
		Assert.False(lm.victorySaved);
		Assert.Null(GameObject.Find("UI Root/Win"));
		Assert.Empty(Errors());
	}

	[Fact]
	public void Rules_UndoRestoresEachWalkUntilChargesRunOut()
	{
		var lm = Play(1, 1);
		Click("UI Root/Tutorial2/Ok");
		Swipe(0, -20);
		Swipe(20, 0);
		Swipe(-20, 0);
		Swipe(20, 0);
		AssertAt(5, 0);
		Assert.Null(At(1, 0));
		for (int i = 0; i < 3; i++)
			Assert.True(Click("UI Root/HUD/TimeMachine"));
		AssertAt(0, 0);
		Assert.Equal(KeyColor.YELLOW, Einstein.tileColor);
		Assert.Equal(Tile.LOCK, At(1, 0).tileType);
		Assert.Equal(1, At(0, 2).level);
		Assert.Equal(1, lm.CandyAmount);
		Assert.Equal(0, lm.GetTimeMachineUsesAvailable());
		Host.Frames(10);
		Assert.False(Click("UI Root/HUD/TimeMachine"));
		AssertAt(0, 0);

		RENVINIXLoadSaveManager.BuyDurableItem("TIME_MACHINE");
		Host.Frames(10);
		Assert.Equal("99", Get<UILabel>("UI Root/HUD/TimeMachine/Label").text);
		Assert.True(Click("UI Root/HUD/TimeMachine"));
		AssertAt(0, 5);
		Assert.Equal(KeyColor.NONE, Einstein.tileColor);
		Assert.Equal(2, At(0, 2).level);
		Assert.Equal(Tile.KEY, At(0, 4).tileType);
		Assert.Equal(0, lm.CandyAmount);
		Assert.False(lm.IsSnapshotAvailable());
		Assert.Equal(99, lm.GetTimeMachineUsesAvailable());
		Assert.Empty(Errors());
	}
}
