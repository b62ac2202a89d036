using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using MobUI.Manager;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static GameObject PopupPrefab(string name, Type popup)
	{
		GameObject root = Host.Prefab(name);
		root.AddComponent<UIAnchor>();
		root.AddComponent<UIPanel>();
		root.AddComponent<BoxCollider>();
		root.AddComponent<BringAnimation>().awakeHide = false;
		root.AddComponent(popup);
		foreach (var p in new[] { "Title", "Text/Label", "Button1/Label", "Button2/Label" })
			Make(root, p, typeof(UILabel));
		foreach (var p in new[] { "Text/Base", "Background/Base", "Background/Graves", "Button1/Background", "Button2/Background" })
			Make(root, p, typeof(UISprite));
		Make(root, "Images", typeof(UIGrid));
		foreach (var p in new[] { "Button1", "Button2" })
			Make(root, p, typeof(BoxCollider), typeof(PopupClickDelegateBehaviour));
		Make(root, "CloseButton", typeof(BoxCollider), typeof(PopupCloseButtonBehaviour));
		return root;
	}

	// UI (camera) / Popups wired to the popup prefabs, as the menu scenes have them.
	static PopupControlBehaviour Popups(GameObject lifePopup = null)
	{
		GameObject image = Host.Prefab("PopupImage");
		Make(image, "Sprite", typeof(UISprite));
		Make(image, "Label", typeof(UILabel));
		GameObject popup = PopupPrefab("UIPopup", typeof(UIPopup));
		popup.GetComponent<UIPopup>().ImagePrefab = image;
		GameObject alert = PopupPrefab("UIAlertPopup", typeof(UIAlertPopup));
		PopupControlBehaviour popups = Make("UI/Popups", typeof(PopupControlBehaviour)).GetComponent<PopupControlBehaviour>();
		Make("UI", typeof(UIRoot), typeof(Camera));
		popups.Popup = popup;
		popups.AlertPopup = alert;
		popups.LifePopup = lifePopup;
		return popups;
	}

	[Fact]
	public void J2_MusicAndSound_TogglesPersistAndMusicFollowsSetting()
	{
		Action build = () => {
			Make("Options/Music/Disable", typeof(UISprite));
			Make("Options/Sound/Disable", typeof(UISprite));
			Make("Options/Music", typeof(BoxCollider), typeof(MusicButtonBehaviour));
			Make("Options/Sound", typeof(BoxCollider), typeof(SoundButtonBehaviour));
		};
		LoadScene("Menu", build);
		Assert.False(GameObject.Find("Options/Music/Disable").GetComponent<UISprite>().enabled);
		AudioClip first = new AudioClip { length = 1f }, second = new AudioClip { length = 1f }, third = new AudioClip { length = 1f };
		MobUIMusicManager.Singleton.PlayMusic(first, false);
		MobUIMusicManager.Singleton.PlayMusicQueued(second, false);
		MobUIMusicManager.Singleton.PlayMusicQueued(third, true);
		Host.Frames(1);
		AudioSource music = GameObject.Find("MusicManager").audio;
		Assert.Same(first, music.clip);
		Assert.Equal(1f, music.volume);

		Click("Options/Music");
		Host.Frames(1);
		Assert.False(MobUILoadSaveManager.Singleton.GetMusic());
		Assert.True(GameObject.Find("Options/Music/Disable").GetComponent<UISprite>().enabled);
		Assert.Equal(0f, music.volume);
		Host.Frames(30);
		Assert.Same(second, MobUIMusicManager.Singleton.CurrentMusic);
		Host.Frames(31);
		Assert.Same(third, MobUIMusicManager.Singleton.CurrentMusic);
		Assert.True(music.loop && music.isPlaying);

		// the setting persists into the next scene, and the music plays on there
		LoadScene("Menu", build);
		Host.Frames(1);
		Assert.True(GameObject.Find("Options/Music/Disable").GetComponent<UISprite>().enabled);
		Assert.Same(third, music.clip);
		Click("Options/Music");
		Host.Frames(1);
		Assert.Equal(1f, music.volume);

		AudioClip beep = new AudioClip { length = 0.5f };
		Click("Options/Sound");
		Assert.False(MobUILoadSaveManager.Singleton.GetSound());
		Assert.True(GameObject.Find("Options/Sound/Disable").GetComponent<UISprite>().enabled);
		MobUIMusicManager.Singleton.PlaySound(beep);
		Assert.Null(GameObject.Find("NGUI Sound"));
		Click("Options/Sound");
		Thread.Sleep(1100); // the manager reads the setting at most once a second
		MobUIMusicManager.Singleton.PlaySound(beep);
		Assert.True(GameObject.Find("NGUI Sound").audio.isPlaying);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J3_Popups_LayoutButtonsDelegatesAlertsAndQuitDialog()
	{
		PopupControlBehaviour popups = null;
		LoadScene("Menu", () => {
			popups = Popups();
			Make("UI", typeof(SceneBackControlBehaviour)).GetComponent<SceneBackControlBehaviour>().Type = BackType.CLOSE;
		});
		string clicked = null;
		MobUIPopupManager.Singleton.ShowPopup("Gift", "Two\nlines", "Take", go => clicked = go.name, "Later", null,
			new List<ImageInfo> { new ImageInfo("General/coin", 20, ""), new ImageInfo("Store/bomb", -1, "") });
		Host.Frames(1);
		Transform popup = popups.transform.GetChild(0);
		Assert.Equal("Gift", Text(popup, "Title"));
		Assert.Equal("Take", Text(popup, "Button1/Label"));
		Assert.True(popup.Find("Button1").localPosition.y > popup.Find("Button2").localPosition.y);
		Assert.True(popup.Find("CloseButton").gameObject.activeSelf);
		Transform images = popup.Find("Images");
		Assert.Equal(2, images.childCount);
		Assert.Equal("General/coin", images.GetChild(0).Find("Sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("20", Text(images.GetChild(0), "Label"));
		Assert.False(images.GetChild(1).Find("Label").GetComponent<UILabel>().enabled);
		Assert.True(Click(popup.Find("Button1").gameObject));
		Host.Frames(1);
		Assert.Equal("Button1", clicked);
		Assert.Equal(0, popups.transform.childCount);

		// the try-again dialog: one at a time, message with the code, OK and close called back
		int ok = 0, closed = 0;
		BHQuit.Singleton.QuitErrorWithTryAgain("connection", () => ok++, null, () => closed++, "42");
		BHQuit.Singleton.QuitErrorWithTryAgain("connection");
		Host.Frames(1);
		Assert.Equal(1, popups.transform.childCount);
		Transform alert = popups.transform.GetChild(0);
		Assert.Equal("Could not connect (code 42). Try again?", Text(alert, "Text/Label"));
		Assert.False(alert.Find("Button2").gameObject.activeSelf);
		Click(alert.Find("Button1").gameObject);
		Host.Frames(1);
		Assert.Equal(1, ok);
		Assert.Equal(1, closed);
		Assert.Equal(0, BHQuit.Singleton.Count);

		// Escape asks before quitting; one button stays, the other quits
		Escape();
		Escape();
		Assert.Equal(1, popups.transform.childCount);
		Transform quit = popups.transform.GetChild(0);
		Assert.Equal("Quit", Text(quit, "Title"));
		Click(quit.Find("Button2").gameObject);
		Host.Frames(1);
		Assert.False(Host.QuitRequested);
		Escape();
		Click(popups.transform.GetChild(0).Find("Button1").gameObject);
		Assert.True(Host.QuitRequested);

		// the debug screen's alert: each button runs its own action and closes it; its loading view goes after a second
		new GameObject("Debug").AddComponent<DebugEtceteraBehaviour>();
		Host.PressButton("Popup");
		Host.Frames(1);
		Transform debug = popups.transform.GetChild(0);
		Assert.Equal("Titulo Mensagem Ok Cancel", string.Join(" ", Array.ConvertAll(new[] { "Title", "Text/Label", "Button1/Label", "Button2/Label" }, p => Text(debug, p))));
		Click(debug.Find("Button1").gameObject);
		Host.Frames(1);
		Assert.Contains("http://www.gamestudio.example", Host.Urls);
		Assert.Equal(0, popups.transform.childCount);
		Host.PressButton("Popup");
		Host.Frames(1);
		Click(popups.transform.GetChild(0).Find("Button2").gameObject);
		Host.Frames(1);
		Assert.Contains("Testando android 2", Host.Log);
		Assert.DoesNotContain("Cancel", Host.Log);
		Host.PressButton("Show");
		Host.Frames(1);
		Assert.True(MobUIPopupManager.Singleton.Loading);
		Host.Frames(31);
		Assert.False(MobUIPopupManager.Singleton.Loading);
		Assert.Empty(Errors());
	}

	[Fact]
	public void Popups_LoadingViewLifePopupAndAnimations()
	{
		typeof(LoadingViewControlBehaviour).GetField("initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		GameObject life = Host.Prefab("LifePopup");
		Make(life, "Glow");
		life.AddComponent<UIAnchor>();
		life.AddComponent<BoxCollider>().size = new Vector3(0f, 400f, 0f);
		BringAnimation bring = life.AddComponent<BringAnimation>();
		bring.awakeHide = false;
		bring.Direction = BringDirection.TOP;
		life.AddComponent<ScaleAnimation>();
		life.AddComponent<SetActiveEndAnimation>();
		life.AddComponent<EnableAnimation>().Target = life.transform.Find("Glow").gameObject;
		Action build = () => {
			Popups(life);
			GameObject view = new GameObject("Loading");
			Make(view, "Label", typeof(UILabel));
			view.AddComponent<LoadingViewControlBehaviour>();
		};
		LoadScene("Menu", build);
		Assert.Null(GameObject.Find("Loading"));
		Host.RegisterScene("Game", build);
		MobUIPopupManager.Singleton.LoadScene("Game");
		Assert.True(MobUIPopupManager.Singleton.LoadingInstance.gameObject.activeSelf);
		Host.Frames(3);
		Assert.Equal("Game", Application.loadedLevelName);
		LoadingViewControlBehaviour view = MobUIPopupManager.Singleton.LoadingInstance;
		Assert.True(view && !view.gameObject.activeSelf);
		Assert.Equal("Loading...", Text(view.transform, "Label"));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(LoadingViewControlBehaviour)));

		MobUIPopupManager.Singleton.ShowLifePopup(true);
		Host.Frames(1);
		Transform popup = GameObject.Find("UI/Popups").transform.GetChild(0);
		UIAnchor anchor = popup.GetComponent<UIAnchor>();
		Assert.True(anchor.relativeOffset.y > 0f);
		Host.Frames(10);
		Assert.Equal(Vector2.zero, anchor.relativeOffset);
		popup.SendMessage("Hide");
		Host.Frames(11);
		Assert.Equal(200f / Screen.height, anchor.relativeOffset.y, 4);
		Assert.InRange(popup.localScale.x, 0.01f, 0.2f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.False(popup.Find("Glow").gameObject.activeSelf);
		Assert.Empty(Errors());
	}

	[Fact]
	public void Popups_OptionsExitAndBackKeys()
	{
		LoadScene("Menu", () => {
			Make("UI/Options/Close", typeof(BoxCollider), typeof(OptionsPopupCloseButtonBehaviour));
			Make("UI/Exit/Quit", typeof(BoxCollider), typeof(ExitOptionsPopupButtonBehaviour));
			Make("UI/Like/Close", typeof(BoxCollider), typeof(CloseLikePopup));
			Make("UI/Share/Close", typeof(BoxCollider), typeof(FacebookSharePopup));
			UIPanel options = Make("UI/Options", typeof(UIPanel)).GetComponent<UIPanel>();
			UIPanel exit = Make("UI/Exit", typeof(UIPanel)).GetComponent<UIPanel>();
			Make("UI/OptionsButton", typeof(BoxCollider), typeof(OptionsPopupButtonBehaviour)).GetComponent<OptionsPopupButtonBehaviour>().bhPopup = options;
			PopupBehaviour back = Make("UI", typeof(PopupBehaviour)).GetComponent<PopupBehaviour>();
			back.ConfigPopup = options;
			back.ExitPopup = exit;
			options.gameObject.SetActive(false);
			exit.gameObject.SetActive(false);
		});
		Click("UI/OptionsButton");
		Assert.NotNull(GameObject.Find("UI/Options"));
		Click("UI/Options/Close");
		Assert.Null(GameObject.Find("UI/Options"));
		Click("UI/OptionsButton");
		Escape();
		Assert.Null(GameObject.Find("UI/Options"));
		Assert.Null(GameObject.Find("UI/Exit"));
		Escape();
		Assert.NotNull(GameObject.Find("UI/Exit"));
		Escape();
		Assert.Null(GameObject.Find("UI/Exit"));
		Click("UI/Like/Close");
		Click("UI/Share/Close");
		Assert.Null(GameObject.Find("UI/Like"));
		Assert.Null(GameObject.Find("UI/Share"));
		Escape();
		Click("UI/Exit/Quit");
		Assert.True(Host.QuitRequested);

		// Back goes to the last scene, but while the store is over it Back closes the store
		LoadScene("Levels", () => {
			SceneBackControlBehaviour back = Make("Back", typeof(Camera), typeof(UICamera), typeof(SceneBackControlBehaviour)).GetComponent<SceneBackControlBehaviour>();
			back.Type = BackType.BACK;
			back.LastScene = "Worlds";
		});
		GameObject prefab = Host.Prefab("Store");
		Make(prefab, "Back");
		Make(prefab, "Back", typeof(SceneBackControlBehaviour)).GetComponent<SceneBackControlBehaviour>().Type = BackType.SHOP;
		UICamera camera = GameObject.Find("Back").GetComponent<UICamera>();
		camera.enabled = camera.camera.enabled = false;
		MobUILoadSaveManager.Singleton.SetTempElement("LastSceneCamera", camera);
		MobUILoadSaveManager.Singleton.SetTempElement("PlayscapeAnalyticsBuyAnything", true);
		GameObject store = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Host.Frames(1);
		Assert.True(GameObject.Find("Back").GetComponent<SceneBackControlBehaviour>().IsShopActive);
		Escape();
		Assert.False(store);
		Assert.True(camera.enabled && camera.camera.enabled);
		Assert.Equal("Levels", Application.loadedLevelName);
		Escape();
		Assert.Equal("Worlds", Application.loadedLevelName);
		Assert.Empty(Errors());
	}

	static void DailyScene(Type control)
	{
		Popups();
		for (int day = 1; day <= 5; day++)
		{
			foreach (var part in new[] { "Base", "Arrow", "Check", "Selected" })
				Make("UI/Daily/Elements/" + day + "/" + part, typeof(UISprite)).transform.localPosition = new Vector3(day * 100, 0, 0);
			Make("UI/Daily/Elements/" + day + "/Subtitle", typeof(UILabel));
		}
		Make("UI/Daily/Selected", typeof(UISprite));
		Make("UI/Daily/ItemDescription", typeof(UILabel));
		Make("UI/Daily/Claim", typeof(BoxCollider), typeof(DailyRewardButtonBehaviour));
		Make("UI/Daily", control);
	}

	static void SetDaily(int lastDay, int daysAgo)
	{
		MobUILoadSaveManager.Singleton.SetElement<int>("daily.reward.lastDay", lastDay);
		MobUILoadSaveManager.Singleton.SetElement<long>("daily.reward.lastDate", DateTime.Today.AddDays(-daysAgo).Ticks);
	}

	static int Saved(string key)
	{
		return MobUILoadSaveManager.Singleton.GetElement<int>(key);
	}

	[Fact]
	public void J4_DailyReward_StreakPrizesAndDayFivePopup()
	{
		Make("App", typeof(NeverDestroy), typeof(DailyRewardApplicationControllerBehaviour));
		Host.Frames(1);
		LoadScene("MainMenu", () => DailyScene(typeof(DailyRewardControlBehaviour)));
		Host.Frames(1);
		Assert.Equal("Today", Text("UI/Daily/Elements/1/Subtitle"));
		Assert.Equal("20 Gold", Text("UI/Daily/ItemDescription"));
		Click("UI/Daily/Claim");
		Host.Frames(1);
		Assert.Equal(20, MobUILoadSaveManager.Singleton.GetGold());
		Assert.Null(GameObject.Find("UI/Daily"));

		// resuming the same day changes nothing; the next day the menu reloads with day two
		Host.Pause(false);
		Host.Frames(2);
		Assert.NotNull(GameObject.Find("UI/Popups"));
		Assert.Null(GameObject.Find("UI/Daily"));
		SetDaily(0, 1);
		Host.Pause(false);
		Host.Frames(2);
		Assert.False(MobUIPopupManager.Singleton.Loading);
		Assert.Equal("Yesterday", Text("UI/Daily/Elements/1/Subtitle"));
		Assert.Equal("Today", Text("UI/Daily/Elements/2/Subtitle"));
		string prize = Text("UI/Daily/ItemDescription");
		Click("UI/Daily/Claim");
		Host.Frames(1);
		if (prize == "40 Gold")
			Assert.Equal(60, MobUILoadSaveManager.Singleton.GetGold());
		else
			Assert.Equal(("Bombs", 3), (prize, Saved("player.consumable.bombs")));
		Assert.Equal(1, Saved("daily.reward.lastDay"));

		// day five: a surprise, granted through the prize popup
		SetDaily(3, 1);
		Host.Pause(false);
		Host.Frames(2);
		Assert.Equal("A surprise prize!", Text("UI/Daily/ItemDescription"));
		Click("UI/Daily/Claim");
		Host.Frames(1);
		Assert.Null(GameObject.Find("UI/Daily"));
		Transform popup = GameObject.Find("UI/Popups").transform.GetChild(0);
		Assert.Equal("Daily reward", Text(popup, "Title"));
		string image = popup.Find("Images").GetChild(0).Find("Sprite").GetComponent<UISprite>().spriteName;
		int bucks = MobUILoadSaveManager.Singleton.GetBucks(), potions = Saved("player.consumable.potions");
		Assert.Equal(3, Saved("daily.reward.lastDay"));
		Click(popup.Find("Button1").gameObject);
		Host.Frames(1);
		if (image == "Store/money")
			Assert.Equal(bucks + 5, MobUILoadSaveManager.Singleton.GetBucks());
		else
			Assert.Equal(("Store/potion", potions + 2), (image, Saved("player.consumable.potions")));
		Assert.Equal(0, GameObject.Find("UI/Popups").transform.childCount);
		Assert.Equal(4, Saved("daily.reward.lastDay"));
		Assert.Empty(Errors());
	}

	[Fact]
	public void DailyStreak_MissedDayRestartsFifthDayWrapsSameDayWaits()
	{
		MobUILoadSaveManager save = MobUILoadSaveManager.Singleton;
		Assert.True(save.CheckDailyAvailable());
		Assert.Equal(0, save.GetCurrentDay());
		SetDaily(2, 1);
		Assert.Equal(3, save.GetCurrentDay());
		SetDaily(2, 2);
		Assert.True(save.ShowDaily());
		Assert.Equal(0, save.GetCurrentDay());
		save.SaveToday();
		Assert.Equal(0, Saved("daily.reward.lastDay"));
		Assert.False(save.ShowDaily());
		SetDaily(4, 1);
		Assert.Equal(0, save.GetCurrentDay());
		save.SaveToday();
		Assert.Equal(0, Saved("daily.reward.lastDay"));
	}

	[Fact]
	public void DailyReward_BH03AndXmasVariantsMarkTheDayAndWeighPrizes()
	{
		SetDaily(1, 1);
		LoadScene("MainMenu", () => DailyScene(typeof(BH03DailyRewardControlBehaviour)));
		Host.Frames(1);
		Assert.Equal(new Vector3(300, 0, 0), GameObject.Find("UI/Daily/Selected").transform.position);
		Assert.Equal("Today", Text("UI/Daily/Elements/3/Subtitle"));
		string prize = Text("UI/Daily/ItemDescription");
		Click("UI/Daily/Claim");
		Host.Frames(1);
		Assert.True(prize == "60 Gold" ? MobUILoadSaveManager.Singleton.GetGold() == 60 : prize == "2 Bombs" && Saved("player.consumable.bombs") == 4, prize);

		// the draw follows the chances: 70 gold / 30 bombs on day two
		var daily = new GameObject("Draw").AddComponent<DailyRewardControlBehaviour>();
		daily.Data = MobUIConstantsManager.Singleton.GetElement<System.Collections.ArrayList>("dailyreward", "elements");
		typeof(DailyRewardControlBehaviour).GetField("currentDay", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(daily, 1);
		int gold = 0;
		for (int i = 0; i < 1000; i++)
			if (daily.GetRewardData()["id"].ToString() == "gold")
				gold++;
		Assert.InRange(gold, 640, 760);

		// Xmas: checks on past days, prize shown only in the popup, granted on its button
		SetDaily(1, 1);
		LoadScene("MainMenu", () => DailyScene(typeof(XmasDailyRewardControlBehaviour)));
		Host.Frames(1);
		Assert.True(GameObject.Find("UI/Daily/Elements/2/Check") != null && GameObject.Find("UI/Daily/Elements/3/Check") == null);
		Assert.NotNull(GameObject.Find("UI/Daily/Elements/3/Selected"));
		Assert.Equal("A surprise prize!", Text("UI/Daily/ItemDescription"));
		int before = MobUILoadSaveManager.Singleton.GetGold() + Saved("player.consumable.bombs");
		string message = null;
		Click("UI/Daily/Claim");
		Host.Frames(1);
		Assert.Null(GameObject.Find("UI/Daily"));
		Assert.Equal(1, Saved("daily.reward.lastDay"));
		Transform popup = GameObject.Find("UI/Popups").transform.GetChild(0);
		Assert.Equal(before, MobUILoadSaveManager.Singleton.GetGold() + Saved("player.consumable.bombs"));
		message = Text(popup, "Text/Label");
		Click(popup.Find("Button1").gameObject);
		Host.Frames(1);
		Assert.Equal(2, Saved("daily.reward.lastDay"));
		int after = MobUILoadSaveManager.Singleton.GetGold() + Saved("player.consumable.bombs");
		Assert.True(message == "60 Gold" && after == before + 60 || message == "2 Bombs" && after == before + 2, message);
		Assert.Empty(Errors());
	}

	[Fact]
	public void J26_UIHelpers_TweensForcedColoursPanelsPagerAndParallaxFill()
	{
		DragPanelPager pager = null;
		LoadScene("Menu", () => {
			for (int i = 0; i < 3; i++)
				Make("Panel/Grid/World" + i);
			Make("Panel/Grid", typeof(UIGrid));
			Make("Panel", typeof(UIPanel), typeof(UIDraggablePanel), typeof(ConstraintPanelBehaviour)).GetComponent<ConstraintPanelBehaviour>().Y = true;
			Make("Indexer/Base", typeof(UITiledSprite));
			Make("Indexer/Element", typeof(UISprite));
			Make("Pages", typeof(BoxCollider), typeof(UIDragPanelContents), typeof(DragPanelPager));
			GameObject.Find("Pages").GetComponent<UIDragPanelContents>().draggablePanel = GameObject.Find("Panel").GetComponent<UIDraggablePanel>();
			pager = GameObject.Find("Pages").GetComponent<DragPanelPager>();
			pager.indexer = Make("Indexer", typeof(DragPanedPagedIndexerBehaviour)).GetComponent<DragPanedPagedIndexerBehaviour>();
			Make("Popup", typeof(BH03ResetPopupPosition)).transform.localPosition = new Vector3(50, 60, -5);
			Make("Keep", typeof(NeverDestroy));
			Make("Label", typeof(UILabel), typeof(UIForceLabelAlphaUpdateBehaviour)).GetComponent<UIForceLabelAlphaUpdateBehaviour>().color = new Color(1, 1, 1, 0.5f);
			Make("Sprite", typeof(UISprite), typeof(UIForceSpriteAlphaUpdateBehaviour));
			Make("Slider", typeof(UISlider), typeof(AudioSource));
		});
		Host.Frames(1);
		Assert.Equal(new Vector3(0, 0, -5), GameObject.Find("Popup").transform.localPosition);
		Assert.Null(GameObject.Find("Popup").GetComponent<BH03ResetPopupPosition>());

		// drag past half a page: the pager snaps to the next page, the indexer follows, y stays put
		GameObject pages = GameObject.Find("Pages");
		NGUIHost.Press(pages, true);
		NGUIHost.Drag(pages, new Vector2(-260, 40));
		NGUIHost.Press(pages, false);
		Host.Frames(60);
		Transform panel = GameObject.Find("Panel").transform;
		Assert.Equal(-200f, panel.localPosition.x, 3);
		Assert.Equal(0f, panel.GetComponent<UIPanel>().clipRange.y);
		Assert.Equal(1, pager.Page);
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Indexer/Element").transform.localPosition);
		Assert.Equal(192f, GameObject.Find("Indexer/Base").transform.localScale.x);

		GameObject label = GameObject.Find("Label"), sprite = GameObject.Find("Sprite"), slider = GameObject.Find("Slider");
		label.GetComponent<UILabel>().color = Color.red;
		sprite.GetComponent<UISprite>().color = Color.red;
		Make("Tinted/Child", typeof(UILabel));
		Make("Tinted", typeof(UISprite));
		TweenColorAll.Begin(GameObject.Find("Tinted"), 0.2f, Color.green);
		TweenLabelText.Begin(label, "{0} gold", 0, 100, 50f, 1f);
		TweenRotationFrom.Begin(sprite, 0.5f, 90f);
		TweenSliderValue.Begin(slider, 0.25f, 0.5f);
		TweenFadeAudio.Begin(slider, 0f, 0.5f);
		var fader = Make("Fader", typeof(AudioSource)).AddComponent<TweenFadeAudio>();
		fader.from = 1f;
		fader.to = 0.5f;
		TweenAnchorOffSet.Begin(Make("Anchor", typeof(UIAnchor)), 0.5f, new Vector2(0.5f, 0f));
		Host.Frames(15);
		Assert.Equal("50 gold", label.GetComponent<UILabel>().text);
		Host.Frames(16);
		Assert.Equal("100 gold", label.GetComponent<UILabel>().text);
		Assert.Equal(new Color(1, 1, 1, 0.5f), label.GetComponent<UILabel>().color);
		Assert.Equal(Color.white, sprite.GetComponent<UISprite>().color);
		Assert.Equal(Color.green, GameObject.Find("Tinted/Child").GetComponent<UILabel>().color);
		Assert.Equal(90f, sprite.transform.localRotation.eulerAngles.z, 3);
		Assert.Equal(0.25f, slider.GetComponent<UISlider>().sliderValue, 4);
		Assert.Equal(0f, slider.audio.volume);
		Assert.Equal(0.5f, fader.audio.volume);
		Assert.Equal(new Vector2(0.5f, 0f), GameObject.Find("Anchor").GetComponent<UIAnchor>().relativeOffset);

		// tiled parallax: the first column and row are shortened by the parallax difference
		GameObject tiled = new GameObject("Tiled");
		tiled.transform.localScale = new Vector3(128, 64, 1);
		var verts = new BetterList<Vector3>();
		tiled.AddComponent<UITiledParallaxSprite>().OnFill(verts, new BetterList<Vector2>(), new BetterList<Color32>());
		Assert.Equal(24, verts.size);
		Assert.Equal(0.35f, verts.buffer[0].x, 4);
		Assert.Equal(-0.7f, verts.buffer[1].y, 4);
		Assert.Equal(0.85f, verts.buffer[4].x, 4);

		Application.LoadLevel("Other");
		Assert.NotNull(GameObject.Find("Keep"));
		Assert.Empty(Errors());
	}
}
