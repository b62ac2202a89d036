/*
 * Sets the attached label to the localized total of stars acquired across the game.
 */
using MobUI.Manager;
using UnityEngine;

public class BH03TotalStarsWorld : MonoBehaviour {

	void Awake()
	{
		
			GetComponent<UILabel>().text = string.Format ("Total: {0}".Localize(),MobUILoadSaveManager.Singleton.GetTotalAcquiredStarsGame ());
	}

}
