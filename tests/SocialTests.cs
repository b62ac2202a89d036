using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MobUI.Manager;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	static bool Active(Component root, string path)
	{
		return root.transform.Find(path).gameObject.activeSelf;
	}

	// The leaderboard panel as LeaderboardControlBehaviour and its states find it, with a score row prefab.
	static LeaderboardControlBehaviour BuildLeaderboard()
	{
		var row = Host.Prefab("ScoreRow");
		foreach (var n in new[] { "Name", "Rank", "Score" })
			Make(row, n, typeof(UILabel));
		Make(row, "Photo", typeof(UITexture));
		row.AddComponent<LeaderboardScoreElementBehaviour>();
		LeaderboardControlBehaviour board = null;
		LoadScene("Leaderboard", () => {
			board = Make("Leaderboard").AddComponent<LeaderboardControlBehaviour>();
			board.PrefabScore = row;
			Make("Leaderboard/LoadingLabel", typeof(UILabel));
			Make("Leaderboard/Sign/RefreshButton", typeof(BoxCollider), typeof(LeaderboardRefreshButtonBehaviour));
			Make("Leaderboard/Upgrade/UpgradeButton", typeof(BoxCollider), typeof(LeaderboardUpgradeButtonBehaviour));
			Make("Leaderboard/FriendsPanel/Grid", typeof(UIGrid));
			foreach (var name in new[] { "General", "Friends" })
			{
				var tab = Make("Leaderboard/Tabs/" + name, typeof(BoxCollider));
				Make(tab, "Background", typeof(UISprite));
				var b = tab.AddComponent<LeaderboardTabButtonBehaviour>();
				b.SelectedSprite = "tab_on";
				b.NormalSprite = "tab_off";
			}
			foreach (var n in new[] { "LoadingLabel", "Sign", "Upgrade", "FriendsPanel" })
				board.transform.Find(n).gameObject.SetActiveRecursively(false);
		});
		return board;
	}

	// The win screen with its leaderboard, like popup and the scene's popup manager with an alert prefab.
	static WinControlBehaviour BuildWin()
	{
		var item = Host.Prefab("LeaderboardItem");
		Make(item, "Info/Name", typeof(UILabel));
		Make(item, "Info/Level", typeof(UILabel));
		Make(item, "Rank/Label", typeof(UILabel));
		Make(item, "Picture/Avatar", typeof(UITexture));
		var itemPrefab = item.AddComponent<BH03LeaderboardItemBehaviour>();
		var alert = Host.Prefab("AlertPopup");
		Make(alert, "Title", typeof(UILabel));
		Make(alert, "Background/Base");
		Make(alert, "Text/Label", typeof(UILabel));
		Make(alert, "Text/Base");
		foreach (var n in new[] { "Button1", "Button2" })
		{
			Make(alert, n + "/Label", typeof(UILabel));
			Make(alert, n + "/Background");
			Make(alert, n, typeof(BoxCollider), typeof(PopupClickDelegateBehaviour));
		}
		alert.AddComponent<UIAnchor>();
		alert.AddComponent<UIAlertPopup>();
		WinControlBehaviour win = null;
		LoadScene("Game", () => {
			Make("Popups", typeof(PopupControlBehaviour)).GetComponent<PopupControlBehaviour>().AlertPopup = alert;
			win = Make("Win").AddComponent<WinControlBehaviour>();
			win.itemPrefab = itemPrefab;
			Make("Win/FacebookFrame");
			Make("Win/LeaderboardFrame/ListPanel/Grid", typeof(UIGrid));
			Make("Win/FacebookLikePopup/LikeButton", typeof(BoxCollider), typeof(LikeUsButtonBehaviour));
			Make("Win/LevelInfo/WorldLabel", typeof(UILabel));
			Make("Win/LevelInfo/LevelLabel", typeof(UILabel));
		});
		return win;
	}

	// As LevelManager.ShowVictory shows the win screen.
	static void ShowWin(WinControlBehaviour win)
	{
		win.gameObject.SetActiveRecursively(true);
		win.SendMessage("Show");
		Host.Frames(1);
	}

	static UIAlertPopup Alert()
	{
		return GameObject.Find("Popups").GetComponentsInChildren<UIAlertPopup>().SingleOrDefault();
	}

	[Fact]
	public void J18_Leaderboard_SignInLoadsScoreRowsAndSwitchesTabs()
	{
		var board = BuildLeaderboard();
		Host.Frames(1);
		Assert.True(Active(board, "Sign"));
		Assert.False(Active(board, "LoadingLabel"));
		Assert.False(Active(board, "FriendsPanel"));

		Click("Leaderboard/Sign/RefreshButton");
		Assert.False(Active(board, "Sign"));
		Assert.True(Active(board, "LoadingLabel"));
		Host.Frames(2);
		Assert.False(Active(board, "LoadingLabel"));
		Assert.True(Active(board, "FriendsPanel"));
		var rows = board.GridFriendsScore.GetComponentsInChildren<LeaderboardScoreElementBehaviour>();
		Assert.Equal(5, rows.Length);
		Assert.All(rows, r => Assert.Equal("Loading...", Text(r, "Name")));
		Assert.True(board.IsGeneralScore);

		Click("Leaderboard/Tabs/Friends");
		Host.Frames(2);
		Assert.False(board.IsGeneralScore);
		Assert.Equal("tab_on", board.transform.Find("Tabs/Friends/Background").GetComponent<UISprite>().spriteName);
		Assert.Equal("tab_off", board.transform.Find("Tabs/General/Background").GetComponent<UISprite>().spriteName);
		Assert.False(Click("Leaderboard/Tabs/Friends"));
		var newRows = board.GridFriendsScore.GetComponentsInChildren<LeaderboardScoreElementBehaviour>();
		Assert.Equal(5, newRows.Length);
		Assert.Empty(newRows.Intersect(rows));

		Click("Leaderboard/Tabs/General");
		Host.Frames(2);
		Assert.True(board.IsGeneralScore);
		Assert.Equal(5, board.GridFriendsScore.childCount);
		Assert.Empty(Errors());
	}

	[Fact]
	public void Leaderboard_WinScreenRowsRankedByScoreShowWorldAndLevel()
	{
		Save.SetCurrentWorld(1);
		Save.SetCurrentLevel(2);
		var win = BuildWin();
		Assert.Equal("Candy Shop Heist", Text(win, "LevelInfo/WorldLabel"));
		Assert.Equal("Level 3", Text(win, "LevelInfo/LevelLabel"));
		Assert.False(win.gameObject.activeSelf);

		win.gameObject.SetActiveRecursively(true);
		win.SendMessage("OnFacebookLogin");
		Assert.False(Active(win, "FacebookFrame"));
		Assert.True(Active(win, "LeaderboardFrame"));

		var data = new ArrayList();
		foreach (var e in new[] { Tuple.Create("11", "Ann", 51.0), Tuple.Create("12", "Bob", 103.0), Tuple.Create("13", "Cid", 0.0) })
			data.Add(new Hashtable { { "score", e.Item3 }, { "user", new Hashtable { { "id", e.Item1 }, { "name", e.Item2 } } } });
		win.SendMessage("PopulateLeaderboard", new Hashtable { { "data", data } });

		var grid = win.transform.Find("LeaderboardFrame/ListPanel/Grid");
		Assert.Equal(new[] { "01", "02", "03" }, Enumerable.Range(0, 3).Select(i => grid.GetChild(i).name));
		var expected = new[] { new[] { "01", "Bob", "Level 3.4", "1" }, new[] { "02", "Ann", "Level 2.2", "2" }, new[] { "03", "Cid", "Level 1.1", "3" } };
		foreach (var row in expected)
		{
			var item = grid.Find(row[0]);
			Assert.Equal(row[1], Text(item, "Info/Name"));
			Assert.Equal(row[2], Text(item, "Info/Level"));
			Assert.Equal(row[3], Text(item, "Rank/Label"));
		}
		Assert.Empty(Errors());
	}

	[Fact]
	public void J19_Social_SharesLikesTweetsAndSignsIn()
	{
		Save.SetCurrentWorld(1);
		Save.SetCurrentLevel(1);
		BH03MenuBehaviour menu = null;
		LoadScene("Menu", () => {
			Make("Share", typeof(BoxCollider), typeof(FacebookShareButton));
			Make("LikePopup/LikeButton", typeof(BoxCollider), typeof(LikeUsButtonBehaviour));
			menu = Make("Menu", typeof(BH03MenuBehaviour)).GetComponent<BH03MenuBehaviour>();
			Make("Menu/FacebookButton", typeof(BoxCollider));
			Make("Menu/PlayButton").transform.localPosition = new Vector3(0, 100, 0);
			Make("Menu/PlayButton/OnFacebookLogin").transform.localPosition = new Vector3(0, 40, 0);
			Make("Menu/StoreButton").transform.localPosition = new Vector3(200, -100, 0);
			Make("Menu/StoreButton/OnFacebookLogin").transform.localPosition = new Vector3(-20, 40, 0);
		});
		Host.Frames(1);

		Click("Share");
		Assert.Contains("analytics:custom/Facebook/Share/Level52/Displayed", Playscape.Calls);
		Assert.Equal("http://www.facebook.com/dialog/feed?app_id=100000000000001&link=https%3a%2f%2fwww.example.com%2fcandymaze"
			+ "&picture=https%3a%2f%2fwww.example.com%2fcandymaze%2ficon.png&name=Candy+Maze"
			+ "&description=I+am+helping+Einstein+find+his+candy+in+Candy+Maze%21&redirect_uri=https%3a%2f%2fwww.example.com%2fcandymaze%2fshared", Host.Urls.Last());

		BHUtil.Singleton.PostOnTweet("Sweet level!");
		Assert.Equal("https://twitter.com/intent/tweet?text=Sweet+level%21&source=https%3a%2f%2fwww.example.com%2fcandymaze", Host.Urls.Last());

		var likePopup = GameObject.Find("LikePopup");
		Click("LikePopup/LikeButton");
		Assert.Equal("https://www.example.com/candymaze/like", Host.Urls.Last());
		Assert.True(Save.GetElement<bool>("like.likePage"));
		Assert.True(Save.GetElement<bool>("facebook.like.playscape"));
		Assert.Contains("analytics:custom/FacebookPopUp/1/PlayscapePage", Playscape.Calls);
		Assert.False(likePopup.activeSelf);
		Assert.Equal(3, Host.Urls.Count);

		menu.SendMessage("OnFacebookLogin");
		Assert.False(Active(menu, "FacebookButton"));
		Assert.Equal(new Vector3(0, 140, 0), menu.transform.Find("PlayButton").localPosition);
		Assert.Equal(new Vector3(180, -60, 0), menu.transform.Find("StoreButton").localPosition);

		string failure = null;
		bool signedIn = false;
		var saga = new MobUI.Util.FSM.MobUIFSM<MobUISagaManager>(MobUISagaManager.Singleton);
		saga.ChangeState(new MobUI.Manager.FSM.MobUISagaBaseState());
		((MobUI.Manager.FSM.MobUISagaBaseState)saga.CurrentState).LoginWithFacebook(() => signedIn = true, m => failure = m);
		Assert.IsType<MobUI.Manager.FSM.MobUISagaBaseState>(saga.CurrentState);
		Assert.False(signedIn);
		Assert.Equal("no Facebook session", failure);
		var user = MobUISagaManager.Singleton.CurrentUser;
		Assert.False(user.IsOnline);
		Assert.Equal("", user.ImagePath);
		user.Id = "42";
		user.Score = 2 * 50 + 3;
		Assert.Equal("https://graph.facebook.com/42/picture", user.ImagePath);
		Assert.Equal(new[] { 2, 3 }, new[] { user.World, user.Level });
		Assert.Empty(Errors());
	}

	[Fact]
	public void Social_LevelButtonAvatarsAndChallengePictures()
	{
		Save.SetCurrentLevel(1);
		var avatar = Host.Prefab("SocialAvatar");
		foreach (var n in new[] { "EmptyAvatar", "OutlinePlayer", "OutlineFriend" })
			Make(avatar, n);
		Make(avatar, "Avatar", typeof(UITexture));
		avatar.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		var avatarPrefab = avatar.AddComponent<BH03SocialAvatar>();
		var buttons = new List<SelectLevelButtonControllerBehaviour>();
		ChallengeControlBehaviour challenge = null;
		LoadScene("SelectLevel", () => {
			Make("Panel", typeof(UIDraggablePanel));
			Make("Panel/Grid", typeof(UIGrid));
			for (int level = 0; level < 2; level++)
			{
				var b = Make("Panel/Grid/Level" + level);
				Make(b, "Locked");
				Make(b, "Unlocked/Label", typeof(UILabel));
				for (int s = 0; s < 3; s++)
				{
					Make(b, "Unlocked/Stars/S" + s + "/Empty");
					Make(b, "Unlocked/Stars/S" + s + "/Filled");
				}
				Make(b, "Unlocked", typeof(SelectLevelButtonBehaviour), typeof(UIDragPanelContents), typeof(DragPanelPager));
				Make(b, "SocialAvatarGroupLeft", typeof(BH03SocialAvatarGroup));
				Make(b, "SocialAvatarGroupRight", typeof(BH03SocialAvatarGroup));
				var c = b.AddComponent<SelectLevelButtonControllerBehaviour>();
				c.CurrentLevel = level;
				c.Text = (level + 1).ToString();
				c.SocialAvatarPrefab = avatarPrefab;
				buttons.Add(c);
			}
			challenge = Make("Challenge", typeof(ChallengeControlBehaviour)).GetComponent<ChallengeControlBehaviour>();
			Make("Challenge/Title", typeof(UILabel));
			Make("Challenge/Friends/PlayerAvatar", typeof(UITexture));
			Make("Challenge/Friends/FriendAvatar", typeof(UITexture));
		});
		Host.Frames(1);

		// The Facebook answer's message to a level button (nothing in the first commit sends it).
		var load = typeof(SelectLevelButtonControllerBehaviour).GetMethod("LoadSocialAvatars", BindingFlags.Instance | BindingFlags.NonPublic);
		var friends = new List<string> { "https://graph.facebook.com/2/picture", "https://graph.facebook.com/3/picture", "https://graph.facebook.com/4/picture", "https://graph.facebook.com/5/picture" };
		foreach (var b in buttons)
			load.Invoke(b, new object[] { "https://graph.facebook.com/1/picture", friends });
		Host.Frames(1);

		Assert.Equal(0, buttons[0].SocialAvatarGroupLeft.transform.childCount);
		var player = buttons[1].SocialAvatarGroupLeft.GetComponentsInChildren<BH03SocialAvatar>().Single();
		Assert.True(player.OutlinePlayer.gameObject.activeSelf);
		Assert.False(player.OutlineFriend.gameObject.activeSelf);
		Assert.False(Active(player, "Avatar"));
		foreach (var b in buttons)
		{
			var right = b.SocialAvatarGroupRight.GetComponentsInChildren<BH03SocialAvatar>();
			Assert.Equal(3, right.Length);
			Assert.Equal(new[] { 0f, -60f, -120f }, right.Select(a => a.transform.localPosition.y));
			Assert.All(right, a => Assert.True(a.OutlineFriend.gameObject.activeSelf && !a.OutlinePlayer.gameObject.activeSelf));
		}

		Assert.StartsWith("Challenge level", Text(challenge, "Title"));
		Assert.False(challenge.gameObject.activeSelf);
		challenge.gameObject.SetActiveRecursively(true);
		challenge.LoadPictures("https://graph.facebook.com/1/picture", "https://graph.facebook.com/2/picture");
		Assert.False(Active(challenge, "Friends/PlayerAvatar"));
		Host.Frames(1);
		// no network here: a failed download leaves the avatar hidden
		foreach (var path in new[] { "Friends/PlayerAvatar", "Friends/FriendAvatar" })
			Assert.False(Active(challenge, path));
		Assert.Empty(Errors());
	}

	[Fact]
	public void J20_Rate_AskedAfterSixWinsAndNotAgainOnceRated()
	{
		var win = BuildWin();
		for (int i = 0; i < 6; i++)
		{
			ShowWin(win);
			Assert.Null(Alert());
		}
		ShowWin(win);
		var alert = Alert();
		Assert.NotNull(alert);
		Assert.Equal("Rate Candy Maze", Text(alert, "Title"));
		Assert.Equal("Rate", Text(alert, "Button2/Label"));
		Click(alert.transform.Find("Button2").gameObject);
		Host.Frames(1);
		Assert.Null(Alert());
		Assert.Equal("market://details?id=com.example.candymaze", Host.Urls.Single());
		Assert.Equal("1.0.0", Save.GetElement<string>("rate.lastVersion"));
		Assert.Contains("analytics:custom/Rating/Yes", Playscape.Calls);
		Assert.False(MobUIRateManager.RateAvailable());

		Save.SetElement<DateTime>("rate.lastReview", DateTime.Now.AddHours(-2));
		for (int i = 0; i < 8; i++)
		{
			ShowWin(win);
			Assert.Null(Alert());
		}

		LoadScene("Options", () => Make("RateButton", typeof(BoxCollider), typeof(RateButtonBehaviour)));
		Click("RateButton");
		Assert.Equal(2, Host.Urls.Count(u => u == "market://details?id=com.example.candymaze"));
		Assert.Empty(Errors());
	}

	[Fact]
	public void RateAndLike_PacingBetweenAsks()
	{
		var win = BuildWin();
		for (int i = 0; i < 7; i++)
			ShowWin(win);
		Click(Alert().transform.Find("Button1").gameObject);
		Host.Frames(1);
		Assert.Null(Alert());
		Assert.Empty(Host.Urls);
		Assert.True(MobUIRateManager.RateAvailable());

		// Not rated: six more wins are counted but within half an hour of the last ask nobody asks again.
		for (int i = 0; i < 7; i++)
		{
			ShowWin(win);
			Assert.Null(Alert());
		}
		Assert.Equal(7, Save.GetElement<int>("rate.showCount"));
		Save.SetElement<DateTime>("rate.lastReview", DateTime.Now.AddMinutes(-31));
		ShowWin(win);
		Assert.NotNull(Alert());
		Assert.Equal(0, Save.GetElement<int>("rate.showCount"));
		Click(Alert().transform.Find("Button1").gameObject);
		Host.Frames(1);

		// The like popup (once the player rated): asked when its count passes eight, then not within half an hour.
		Save.SetElement<string>("rate.lastVersion", "1.0.0");
		Save.SetElement<int>("like.showCount", 0);
		Save.SetElement<DateTime>("like.lastLike", DateTime.Now.AddHours(-1));
		Playscape.Calls.Clear();
		for (int i = 0; i < 9; i++)
		{
			ShowWin(win);
			Assert.False(Active(win, "FacebookLikePopup"));
		}
		ShowWin(win);
		Assert.True(Active(win, "FacebookLikePopup"));
		for (int i = 0; i < 10; i++)
		{
			ShowWin(win);
			Assert.False(Active(win, "FacebookLikePopup"));
		}
		Save.SetElement<DateTime>("like.lastLike", DateTime.Now.AddHours(-1));
		ShowWin(win);
		Assert.True(Active(win, "FacebookLikePopup"));
		Assert.Equal(2, Playscape.Calls.Count(c => c.StartsWith("analytics:custom/FacebookPopUp/LocationLevel1/Displayed")));

		// Liked: never asked again.
		Click("Win/FacebookLikePopup/LikeButton");
		Assert.False(Active(win, "FacebookLikePopup"));
		Save.SetElement<DateTime>("like.lastLike", DateTime.Now.AddHours(-1));
		for (int i = 0; i < 12; i++)
		{
			ShowWin(win);
			Assert.False(Active(win, "FacebookLikePopup"));
		}
		Assert.Empty(Errors());
	}
}
