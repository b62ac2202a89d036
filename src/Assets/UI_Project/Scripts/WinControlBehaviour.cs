/*
 * Runs the win screen. Awake fills the world and level labels from the constants and save
 * managers, then deactivates the whole object. Show picks at most one prompt, either the rate
 * alert or the like popup, and ShouldShowLikePopup throttles the like popup with counters kept in
 * the save manager. PopulateLeaderboard turns a decoded table of scored entries into ranked grid
 * items.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MobUI.Manager;

public class WinControlBehaviour : MonoBehaviour
{
	// Prefab for leaderboard item
	public BH03LeaderboardItemBehaviour itemPrefab;
	private Transform facebookFrame;
	private Transform leaderboardFrame;
	private Transform facebookLikePopup;

	void Awake()
	{
		// If a child is missing, its field stays null, and Show then throws when it dereferences
		// it.
		facebookFrame = transform.FindChild("FacebookFrame");
		leaderboardFrame = transform.FindChild("LeaderboardFrame");
		facebookLikePopup = transform.Find("FacebookLikePopup");

		// Get strings
		int world = MobUILoadSaveManager.Singleton.GetCurrentWorld();
		int level = MobUILoadSaveManager.Singleton.GetCurrentLevel();
		string worldStr = MobUIConstantsManager.Singleton.GetElement<string>("levels", string.Format ("worlds.{0}.name", world));

		// Show
		transform.Find("LevelInfo/WorldLabel").GetComponent<UILabel>().text = worldStr;
		// The stored level is shown plus one, so a stored 0 reads Level 1.
		transform.Find("LevelInfo/LevelLabel").GetComponent<UILabel>().text = string.Format("Level {0}", level + 1);

		// Show everything off
		gameObject.SetActiveRecursively(false);
	}

	void Start() {

	}

	/// <summary>
	/// Hides both frames and the like popup first, then shows at most one prompt. The rate alert
	/// wins; the like check runs only when the rate alert is skipped, so its counter advances only
	/// then.
	/// </summary>
	void Show() {
		facebookFrame.gameObject.SetActiveRecursively(false);
		leaderboardFrame.gameObject.SetActiveRecursively(false);
		facebookLikePopup.gameObject.SetActiveRecursively(false);

		if( MobUIRateManager.ShouldShowRatePopup()) {
			ShowRatePopup();
		} else
		if (ShouldShowLikePopup()) {
			ShowLikePopup();
		}
	}

	void ShowLikePopup() {
		GALBENO.PlayscapePlugin.Singleton.Analytics (string.Format ("FacebookPopUp/LocationLevel{0}/Displayed/PlayscapePage", MobUILoadSaveManager.Singleton.getPlayscapeLevel ()));
		facebookLikePopup.gameObject.SetActiveRecursively (true);
	}

	void ShowRatePopup() {
		MobUIPopupManager.Singleton.ShowAlertPopup(
			"popup.rate.title".Localize(),
			"popup.rate.message".Localize(),
			"popup.rate.notnow".Localize(), 
			delegate(GameObject button)
			{	
			},
			"popup.rate.ok".Localize(), 
			delegate(GameObject button)
			{	
				MobUIRateManager.Rate();
			},
			() => {
			});
	}

	void ShowFacebookLogin()
	{
		facebookFrame.gameObject.SetActiveRecursively(true);
		leaderboardFrame.gameObject.SetActiveRecursively(false);
	}

	void ShowLeaderboard()
	{
		facebookFrame.gameObject.SetActiveRecursively(false);
		leaderboardFrame.gameObject.SetActiveRecursively(true);
	}
	
	void OnFacebookLogin()
	{
		ShowLeaderboard();
		SendScore();
	}

	void SendScore()
	{
		int world = MobUILoadSaveManager.Singleton.GetCurrentWorld();
		int level = MobUILoadSaveManager.Singleton.GetCurrentLevel();
		// Packs world and level as world * 50 + level, the same layout PopulateLeaderboard splits
		// apart; levels must stay below 50 for that to round-trip.
		int score = world * 50 + level;
	}

	void GetLeaderboard()
	{
	}

	 
	/// <summary>
	/// Once the page is liked, it returns false and stops counting. Otherwise any call that does
	/// not return true adds one to the stored count. Only a count above 8, together with more than
	/// half an hour since lastLike, returns true and resets the count to 0. lastLike starts at
	/// DateTime.MinValue, so the first time only the count matters: from 0, nine calls raise the
	/// count to 9 and the tenth returns true.
	/// </summary>
	bool ShouldShowLikePopup() {
		// Count up the shows
		int showCount = 0;
		if ( MobUILoadSaveManager.Singleton.Contains("like.showCount")) {
			showCount = MobUILoadSaveManager.Singleton.GetElement<int>("like.showCount");
		}

		DateTime lastLike = DateTime.MinValue;
		if ( MobUILoadSaveManager.Singleton.Contains("like.lastLike")) {
			lastLike = MobUILoadSaveManager.Singleton.GetElement<DateTime>("like.lastLike");
		}

		bool didLikePage = false;
		if ( MobUILoadSaveManager.Singleton.Contains("like.likePage")) {
			didLikePage = MobUILoadSaveManager.Singleton.GetElement<bool>("like.likePage");
		}
		
		if (!didLikePage) {

			if (showCount > 8) {
				if ((DateTime.Now - lastLike).TotalHours > 0.5) {
					MobUILoadSaveManager.Singleton.SetElement<DateTime>("like.showCount", DateTime.Now);
					showCount = 0;
					MobUILoadSaveManager.Singleton.SetElement<int>("like.showCount", showCount);
					
					lastLike = DateTime.Now;
					MobUILoadSaveManager.Singleton.SetElement<DateTime>("like.lastLike", lastLike);
					return true;
				}
			}

			showCount ++;
			MobUILoadSaveManager.Singleton.SetElement<int>("like.showCount", showCount);
		}

		return false;
	}

	// Show the leaderboard
	void PopulateLeaderboard(Hashtable table)
	{
		// Sort by score
		IEnumerable<Hashtable> sorted =
				from Hashtable entry in (ArrayList)table["data"]
				orderby (int)(double)entry["score"] descending
				select entry;

		Transform list = leaderboardFrame.FindChild("ListPanel/Grid");

		int i = 0;

		// Show each leaderboard item
		foreach (Hashtable entry in sorted)
		{
			string id = (string) ((Hashtable) entry["user"])["id"];
			string name = (string) ((Hashtable) entry["user"])["name"];
			int score = (int)(double)entry["score"];

			// A score of 57 gives world 1 and level 7, shown below as World 2, Level 8.
			int world = score / 50;
			int level = score % 50;
			
			BH03LeaderboardItemBehaviour item =
				Instantiate(itemPrefab) as BH03LeaderboardItemBehaviour;
			item.transform.parent = list;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			// Ranks start at 1 through the pre-increment and follow the descending score order.
			item.SetRank(++i);
			item.SetName(name);
			item.SetWorldLevel(world + 1, level + 1);
			item.SetPicture(id);
		}
		
		list.GetComponent<UIGrid>().Reposition();
	}

}
