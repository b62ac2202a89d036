/*
 * Level button that stores a UTC start time, makes its Level the current level, and sends a
 * Started analytics event with coins and gold. It then opens the cutscene scene for level 0 or the
 * generic level scene for any other level.
 */
using UnityEngine;
using System;
using MobUI.Manager;

public class BH03SelectLevelButtonBehaviour : SelectLevelButtonBehaviour {

    private void OnClick()
    {
		MobUILoadSaveManager.Singleton.SetTempElement<DateTime>("PlayscapeAnalyticsStartTime", DateTime.UtcNow);
        
		MobUILoadSaveManager.Singleton.SetCurrentLevel(Level);

		var currentLevel = MobUILoadSaveManager.Singleton.GetCurrentLevel();

		GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format(
			"Level{0}/Started/Coins{1}/Bucks{2}",
			MobUILoadSaveManager.Singleton.getPlayscapeLevel(),
			GALBENO.PlayscapePlugin.Singleton.CurrentCoins,
			MobUILoadSaveManager.Singleton.GetGold()
		));

		// The branch uses the level read back from the save manager, not the Level field directly.
		if (currentLevel == 0)
		{
			MobUIPopupManager.Singleton.LoadScene("CutsceneScene");
		}
		else
		{
			MobUIPopupManager.Singleton.LoadScene("GenericLevel");
		}		
    }
}
