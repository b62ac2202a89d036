/*
 * Calls UnlockWorld for every index in the levels/worlds list from the constants manager, passing
 * false as the second argument.
 */
using UnityEngine;
using System.Collections;

public class UnlockAllLevelsButtonBehaviour : MonoBehaviour {

	private void OnClick()
	{
		System.Collections.ArrayList worlds = MobUI.Manager.MobUIConstantsManager.Singleton.GetElement<System.Collections.ArrayList>("levels","worlds");
		for(int i = 0; i < worlds.Count; i++)
		{
			MobUI.Manager.MobUILoadSaveManager.Singleton.UnlockWorld(i,false);
		}
	}
}
