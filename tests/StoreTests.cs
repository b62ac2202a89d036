using System.Linq;
using MobUI.Manager;
using Tutorial.Store;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	// Popup and alert templates under a PopupControlBehaviour, as the scenes hold them.
	static GameObject Popups(GameObject parent, bool store)
	{
		var alert = Host.Prefab("AlertPopup");
		var popup = Host.Prefab("Popup");
		foreach (var p in new[] { alert, popup })
		{
			Make(p, "Title", typeof(UILabel));
			Make(p, "Text/Label", typeof(UILabel));
			Make(p, "Text/Base");
			Make(p, "Background/Base");
			Make(p, "Background/Graves");
			foreach (var b in new[] { "Button1", "Button2" })
			{
				Make(p, b + "/Label", typeof(UILabel));
				Make(p, b + "/Background");
				Make(p, b, typeof(BoxCollider), typeof(PopupClickDelegateBehaviour));
			}
			p.AddComponent<UIAnchor>();
		}
		Make(popup, "CloseButton");
		Make(popup, "Images", typeof(UIGrid));
		var image = Host.Prefab("PopupImage");
		Make(image, "Sprite", typeof(UISprite));
		Make(image, "Label", typeof(UILabel));
		popup.AddComponent<UIPanel>();
		popup.AddComponent<UIPopup>().ImagePrefab = image;
		alert.AddComponent<UIAlertPopup>();
		alert.AddComponent<PopupBackControlBehaviour>();
		var c = Make(parent, "Popups", typeof(PopupControlBehaviour)).GetComponent<PopupControlBehaviour>();
		c.Popup = popup;
		c.AlertPopup = alert;
		c.Store = store;
		return c.gameObject;
	}

	// The menu the store opens over: a UI camera with popups, a store button and the cheat level-up button.
	static void Menu(string section)
	{
		Host.RegisterScene("Store", StoreScene);
		LoadScene("Menu", () => {
			var ui = Make("UI", typeof(Camera), typeof(UICamera));
			Popups(ui, false);
			var store = Make(ui, "StoreButton", typeof(BoxCollider), typeof(StoreButtonBehaviour)).GetComponent<StoreButtonBehaviour>();
			store.CameraUI = ui.GetComponent<UICamera>();
			store.Section = section;
			Make(ui, "LevelUp", typeof(BoxCollider), typeof(LevelUpButtonBehaviour));
		});
	}

	// The additive "Store" scene: tab and item templates, info panel, back, labels, its popups and the tutorial.
	static void StoreScene()
	{
		var root = Make("Store");
		Popups(root, true);
		var tab = Host.Prefab("StoreTab");
		Make(tab, "Label", typeof(UILabel));
		Make(tab, "Component/Background", typeof(UISprite));
		Make(tab, "Component", typeof(BoxCollider), typeof(StoreTabDragButtonBehaviour));
		var item = Host.Prefab("StoreItem");
		foreach (var p in new[] { "Base", "Image/Item", "Image/Bought", "Image/Equipped", "Price/Sprite" })
			Make(item, p, typeof(UISprite));
		foreach (var p in new[] { "Price/Label", "Ammount/Label", "Sale/Label", "Lock/Label/Base", "Lock/Label/Shadow" })
			Make(item, p, typeof(UILabel));
		Make(item, "Level/Element", typeof(UITiledSprite));
		Make(item, "Level/Base", typeof(UITiledSprite));
		foreach (var p in new[] { "Loading", "Selected", "Offline", "Facebook", "GooglePlay", "Apple" })
			Make(item, p);
		Make(item, "BuyButton", typeof(BoxCollider));
		Make(item, "Lock", typeof(Animation)).GetComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "unlock");
		item.AddComponent<BoxCollider>();
		item.AddComponent<StoreItemBehaviour>();

		var info = Make(root, "Info", typeof(StoreItemInfoBehaviour));
		foreach (var p in new[] { "TitleLabel", "DescriptionLabel", "Price/PriceLabel", "BuyButton/Label" })
			Make(info, p, typeof(UILabel));
		Make(info, "Splitter", typeof(UISprite));
		Make(info, "Price/CoinSprite", typeof(UISprite));
		Make(info, "BuyButton", typeof(BoxCollider), typeof(StoreItemInfoButtonBehaviour));
		foreach (var p in new[] { "FacebookButton", "GoogleButton", "AppleButton" })
			Make(info, p);
		var panel = Make(root, "ItemsPanel", typeof(UIPanel), typeof(UIDraggablePanel));
		Make(root, "Tabs/Selected", typeof(UISprite));
		Make(root, "Tabs/Buttons", typeof(UIGrid), typeof(AlignStoreButtonsBehaviour)).GetComponent<AlignStoreButtonsBehaviour>().Width = 600;
		var c = Make(root, "Control", typeof(StoreControlBehaviour)).GetComponent<StoreControlBehaviour>();
		c.PrefabButton = tab;
		c.PrefabItem = item;
		c.StoreItemInfo = info.GetComponent<StoreItemInfoBehaviour>();
		c.SectionButtons = root.transform.Find("Tabs");
		c.LevelStatusBar = Make(root, "LevelBar", typeof(LevelStatusBarBehaviour));
		c.DraggableItemPanel = panel;
		c.Items = Make(panel, "Grid", typeof(UIGrid));
		c.IAPIndex = 2;
		c.MinItemsDrag = 3;
		var back = Make(root, "Back", typeof(BoxCollider), typeof(StoreBackButtonBehaviour));
		Make(root, "Gold", typeof(UILabel), typeof(StoreDataDisplayBehaviour)).GetComponent<StoreDataDisplayBehaviour>().PersistKey = "gold";
		Make(root, "Coins", typeof(UILabel), typeof(PlayscapeCoinsLabelBehaviour));
		var sceneBack = Make(root, "SceneBack", typeof(SceneBackControlBehaviour)).GetComponent<SceneBackControlBehaviour>();
		sceneBack.Type = BackType.SHOP;

		var t = Make(root, "Tutorial", typeof(TutorialStoreBehaviour));
		t.tag = "GUITutorial";
		Make(t, "Mask Area/Sprite", typeof(UISprite));
		Make(t, "Cursor/Sprite", typeof(UISprite));
		var tut = t.GetComponent<TutorialStoreBehaviour>();
		tut.TutorialSectionIndex = 0;
		tut.ItemId = "bombs";
		tut.SaveId = "tutorial.store.done";
		tut.BuyButton = info.transform.Find("BuyButton").gameObject;
		tut.StoreControl = c;
		tut.DraggablePanel = panel.GetComponent<UIDraggablePanel>();
		tut.UpgradableDraggablePanel = Make(root, "UpgradePanel", typeof(UIDraggablePanel)).GetComponent<UIDraggablePanel>();
		tut.OtherButtons = new[] { back };
		tut.SceneBackControl = sceneBack;
	}

	static StoreControlBehaviour Control { get { return GameObject.Find("Store/Control").GetComponent<StoreControlBehaviour>(); } }

	static string[] Ids() { return Control.ItemList.Select(i => i.StoreItem.Id).ToArray(); }

	static GameObject Item(string id) { return Control.ItemList.First(i => i.StoreItem.Id == id).gameObject; }

	static GameObject Tab(int index)
	{
		return Object.FindObjectsOfType(typeof(StoreTabDragButtonBehaviour)).Cast<StoreTabDragButtonBehaviour>().First(b => b.Index == index).gameObject;
	}

	static Transform[] Shown(string popups)
	{
		var t = GameObject.Find(popups).transform;
		return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
	}

	static void Buy()
	{
		Host.Frames(10);
		Click("Store/Info/BuyButton");
	}

	[Fact]
	public void J11_Store_BuysWithGoldAndCoinsEquipsAndGoesBack()
	{
		var groups = MobUIConstantsManager.Singleton.GetElement<System.Collections.ArrayList>("store", "groups");
		groups.Insert(0, groups[4]); // the hidden group first: tabs count only the shown ones
		Menu("1");
		Save.SetGold(400);
		Playscape.depositCoins(7);
		Click("UI/StoreButton");
		Host.Frames(6);
		Assert.Equal(4, Object.FindObjectsOfType(typeof(StoreTabDragButtonBehaviour)).Length);
		Assert.Equal(new[] { "cap", "crown" }, Ids());
		Assert.Equal("Cap", Text("Store/Info/TitleLabel"));
		Assert.Equal("150", Text("Store/Info/Price/PriceLabel"));

		Buy();
		Assert.Equal(250, Save.GetGold());
		Assert.True(Save.GetElement<bool>("head.cap"));
		Assert.Equal("cap", Save.GetElement<string>("head.equipped"));
		Assert.Equal("Unequip", Text("Store/Info/BuyButton/Label"));
		Assert.True(Item("cap").transform.Find("Image/Equipped").GetComponent<UISprite>().enabled);
		Buy();
		Assert.Equal("", Save.GetElement<string>("head.equipped"));
		Assert.Equal("Equip", Text("Store/Info/BuyButton/Label"));
		Assert.Equal(250, Save.GetGold());

		Click(Tab(0));
		Host.Frames(8);
		Assert.Equal(new[] { "bombs", "potions", "TIME_MACHINE", "speed", "shoes", "levelup" }, Ids());
		Click(Item("potions"));
		Assert.Equal("5", Text("Store/Info/Price/PriceLabel"));
		Buy();
		Assert.Equal(2, Playscape.queryCoinBalance());
		Assert.Equal(2, Save.GetElement<int>("player.consumable.potions"));
		System.Threading.Thread.Sleep(500); // the coins label polls the wallet on its own thread every 0.2 s
		Host.Frames(30);
		Assert.Equal("250", Text("Store/Gold"));
		Assert.Equal("2", Text("Store/Coins"));

		Click("Store/Back");
		Host.Frames(1);
		Assert.Null(GameObject.Find("Store"));
		Assert.NotNull(GameObject.Find("UI/StoreButton"));
		Assert.False(Save.GetTempElement<bool>("AtStore"));
		Assert.Same(GameObject.Find("UI/Popups"), MobUIPopupManager.Singleton.CurrentInstance);
		Assert.Empty(Errors());
	}

	[Fact]
	public void Store_NotEnoughGold_ShowsPopupOnceSpendsNothingAndOffersGold()
	{
		Menu("1");
		Save.SetGold(100);
		Click("UI/StoreButton");
		Host.Frames(6);
		Buy();
		Buy();
		var popups = Shown("Store/Popups");
		Assert.Single(popups);
		Assert.Equal("Not enough gold", popups[0].Find("Title").GetComponent<UILabel>().text);
		Assert.Equal(100, Save.GetGold());
		Assert.False(Save.GetElement<bool>("head.cap"));
		Assert.Equal("", Save.GetElement<string>("head.equipped"));

		Click(popups[0].Find("Button2").gameObject);
		Host.Frames(8);
		Assert.Empty(Shown("Store/Popups"));
		Assert.Equal(new[] { "gold", "buck", "like", "review" }, Ids());
		Assert.Equal(100, Save.GetGold());
		Assert.Empty(Errors());
	}

	[Fact]
	public void Store_LockedItem_ShowsItsLevelUntilReachedThenUnlocksOnce()
	{
		Menu("1");
		Save.SetBucks(100);
		Click("UI/StoreButton");
		Host.Frames(6);
		var crown = Item("crown");
		Click(crown);
		Assert.Equal("Locked", Text("Store/Info/TitleLabel"));
		Assert.Equal("Reach level 3 to unlock this item.", Text("Store/Info/DescriptionLabel"));
		Assert.Null(GameObject.Find("Store/Info/BuyButton"));
		Assert.Equal("Level 3", crown.transform.Find("Lock/Label/Base").GetComponent<UILabel>().text);
		Assert.Equal(100, Save.GetBucks());
		Click("Store/Back");
		Host.Frames(1);

		Save.SetRPGLevel(3);
		MobUIConstantsManager.Singleton.GetElement<System.Collections.Hashtable>("item", "head.crown")["resourceAsset"] = true;
		Click("UI/StoreButton");
		Host.Frames(6);
		Assert.True(Save.GetElement<bool>("unlock.elements.head.crown"));
		Assert.NotNull(Item("crown").transform.Find("Lock"));
		Host.Frames(40);
		Assert.Null(Item("crown").transform.Find("Lock"));
		Click(Item("crown"));
		Buy();
		Assert.Equal(70, Save.GetBucks());
		Assert.Equal("crown", Save.GetElement<string>("head.equipped"));
		Click("Store/Back");
		Host.Frames(1);

		Click("UI/StoreButton");
		Host.Frames(6);
		Assert.Null(Item("crown").transform.Find("Lock"));
		Assert.Empty(Errors());
	}

	[Fact]
	public void Store_BillingPacks_WaitForTheirPriceAndOnlyPaidOnesCredit()
	{
		Menu("2");
		Click("UI/StoreButton");
		Host.Frames(6);
		Assert.Equal(new[] { "gold", "buck", "like", "review" }, Ids());
		Assert.Equal("Loading...", Text("Store/Info/TitleLabel"));
		Assert.Equal("Refresh", Text("Store/Info/BuyButton/Label"));
		Click("Store/Back");
		Host.Frames(1);

		GoogleIAB.AddProduct("com.example.candymaze.gold1000", "$0.99", "{0} gold for Einstein");
		GoogleIAB.AddProduct("com.example.candymaze.bucks50", "$1.99", "{0} bucks");
		GoogleIAB.SetPaid("com.example.candymaze.gold1000");
		BHAAPI.Singleton.InitializeGooglePlayIAP();
		Click("UI/StoreButton");
		Host.Frames(6);
		Assert.Equal("$0.99", Text("Store/Info/Price/PriceLabel"));
		Assert.Equal("1000 gold for Einstein", Text("Store/Info/DescriptionLabel"));
		Buy();
		Assert.Equal(1000, Save.GetGold());
		Click(Item("buck"));
		Assert.Equal("$1.99", Text("Store/Info/Price/PriceLabel"));
		Buy();
		Assert.Equal(0, Save.GetBucks());
		Assert.Equal(1000, Save.GetGold());
		Assert.Empty(Errors());
	}

	[Fact]
	public void J12_StoreTutorial_RunsWhenTheLevelUpUnlocksTheStore()
	{
		Menu("0");
		Save.SetGold(100);
		Click("UI/LevelUp");
		MobUIRPGLevelManager.Singleton.PopupUnlockLevelUp();
		var popup = Shown("UI/Popups").Single();
		Assert.Equal("Store unlocked", popup.Find("Title").GetComponent<UILabel>().text);
		Click(popup.Find("Button1").gameObject);
		Assert.True(Save.GetElement<bool>("unlock.store"));
		Host.Frames(8);
		Assert.Equal(150, Save.GetGold());
		var tut = GameObject.Find("Store/Tutorial").GetComponent<TutorialStoreBehaviour>();
		Assert.IsType<TutorialStoreSelectSectionState>(tut.FSM.CurrentState);
		Assert.False(tut.SceneBackControl.enabled);
		Assert.False(Click(Tab(1)));
		Assert.False(Click("Store/Back"));
		Assert.False(Click(Item("potions")));

		Assert.True(Click(Tab(0)));
		for (int i = 0; i < 300 && !(tut.FSM.CurrentState is TutorialStoreSelectItemState); i++)
			Host.Frames(1);
		Host.Frames(8);
		Assert.IsType<TutorialStoreSelectItemState>(tut.FSM.CurrentState);
		Assert.False(Click(Item("potions")));
		Assert.True(Click(Item("bombs")));
		for (int i = 0; i < 300 && !(tut.FSM.CurrentState is TutorialStoreBuyButtonState); i++)
			Host.Frames(1);
		Assert.False(Click(Item("bombs")));
		Assert.True(Click(Item("bombs").transform.Find("BuyButton").gameObject));
		Host.Frames(2);
		Assert.Null(GameObject.Find("Store/Tutorial"));
		Assert.True(tut.SceneBackControl.enabled);
		Assert.True(Click(Item("potions")));
		Click(Item("bombs"));
		Buy();
		Assert.Equal(50, Save.GetGold());
		Assert.Equal(7, Save.GetElement<int>("player.consumable.bombs"));

		Click("Store/Back");
		Host.Frames(1);
		Click("UI/StoreButton");
		Host.Frames(8);
		Assert.Null(GameObject.Find("Store/Tutorial"));
		Assert.Equal(50, Save.GetGold());
		Assert.Empty(Errors());
	}

	[Fact]
	public void Store_LevelUpItem_SpendsBucksRaisesTheLevelAndShowsItsUnlock()
	{
		Menu("0");
		Save.SetBucks(30);
		Click("UI/StoreButton");
		Host.Frames(6);
		Click(Tab(0));
		Host.Frames(8);
		Click(Item("levelup"));
		Buy();
		Assert.Equal(15, Save.GetBucks());
		Assert.Equal(2, Save.GetRPGLevel());
		Host.Frames(10);
		Assert.Equal("Store unlocked", Shown("Store/Popups").Single().Find("Title").GetComponent<UILabel>().text);

		Object.Destroy(Shown("Store/Popups").Single().gameObject);
		Save.SetBucks(5);
		Buy();
		Assert.Equal("Not enough bucks", Shown("Store/Popups").Single().Find("Title").GetComponent<UILabel>().text);
		Assert.Equal(5, Save.GetBucks());
		Assert.Equal(2, Save.GetRPGLevel());
		Assert.Empty(Errors());
	}

	[Fact]
	public void J16_RpgLevelUp_RewardsDoubledOnShareUnlocksHatsAndStopsAtMax()
	{
		Menu("0");
		Click("UI/LevelUp");
		Click("UI/LevelUp");
		Assert.Equal(3, MobUIRPGLevelManager.Singleton.CurrentLevel);
		MobUIRPGLevelManager.Singleton.PopupUnlockLevelUp();
		var reward = Shown("UI/Popups").Single();
		Assert.Equal("Level up!", reward.Find("Title").GetComponent<UILabel>().text);
		Assert.Equal(2, reward.Find("Images").childCount);
		Click(reward.Find("Button2").gameObject);
		Host.Frames(1);
		Assert.Equal(10, Save.GetBucks());
		Assert.True(Save.GetElement<bool>("powerup.durable.speed"));
		Assert.Contains(Host.Urls, u => u.StartsWith("http://www.facebook.com/dialog/feed?"));
		var unlock = Shown("UI/Popups").Single();
		Assert.Equal("Hats unlocked", unlock.Find("Title").GetComponent<UILabel>().text);
		Click(unlock.Find("Button1").gameObject);
		Host.Frames(6);
		Assert.Equal(new[] { "cap", "crown" }, Ids());
		Click("Store/Back");
		Host.Frames(1);
		Assert.Null(GameObject.Find("Store"));
		Assert.Contains(Playscape.Calls, c => c.Contains("/CloseAtOnce/"));

		Click("UI/LevelUp");
		MobUIRPGLevelManager.Singleton.PopupUnlockLevelUp();
		Click(Shown("UI/Popups").Single().Find("Button1").gameObject);
		Host.Frames(1);
		Assert.Empty(Shown("UI/Popups"));
		Assert.Equal(3, Save.GetElement<int>("player.consumable.potions"));
		Click("UI/LevelUp");
		Assert.Equal(4, MobUIRPGLevelManager.Singleton.CurrentLevel);
		Assert.Empty(Errors());
	}
}
