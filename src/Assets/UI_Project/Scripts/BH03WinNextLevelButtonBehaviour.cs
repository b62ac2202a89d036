/*
 * Click handler that moves the save manager to the next world and level, sends a start analytics
 * event, and loads the matching scene.
 */
using MobUI.Manager;
using UnityEngine;
using GALBENO;

/// <summary>
/// Behaviour that when clicked, it loads the next level.
/// </summary>
public class BH03WinNextLevelButtonBehaviour : MonoBehaviour {
	/// <summary>
	/// Call when the button is clicked.
	/// </summary>
	void OnClick() {
		int nextWorld = MobUILoadSaveManager.Singleton.GetNextWorld();
		int nextLevel = MobUILoadSaveManager.Singleton.GetNextLevel();

		// The scene choice below uses the values read back after these setters, not nextWorld and
		// nextLevel directly.
		MobUILoadSaveManager.Singleton.SetCurrentLevel(nextLevel);
		MobUILoadSaveManager.Singleton.SetCurrentWorld(nextWorld);

		int currentLevel = MobUILoadSaveManager.Singleton.GetCurrentLevel();
		int currentWorld = MobUILoadSaveManager.Singleton.GetCurrentWorld();

		
		// SEND ANALYTICS
		if (MobUILoadSaveManager.Singleton.getPlayscapeLevel() <= 100 && MobUILoadSaveManager.Singleton.getPlayscapeLevel() > 0) {
			// Sent only when the tracked level is between 1 and 100 inclusive.
			PlayscapePlugin.Singleton.Analytics(string.Format (
				"Level{0}/Started/Coins{1}/Bucks{2}",
				MobUILoadSaveManager.Singleton.getPlayscapeLevel(),
				PlayscapePlugin.Singleton.CurrentCoins,
				MobUI.Manager.MobUILoadSaveManager.Singleton.GetGold()));
		}

		// When both values are -1 the player goes to world selection, level 0 plays a cutscene
		// first, and any other level opens the shared gameplay scene.
		if (currentLevel == -1 && currentWorld == -1) {
			MobUIPopupManager.Singleton.LoadScene ("SelectWorld");
		} else if (currentLevel == 0) {
			MobUIPopupManager.Singleton.LoadScene("CutsceneScene");

		} else { 
			// Load the generic level
			MobUIPopupManager.Singleton.LoadScene("GenericLevel");
		}
	}
}
