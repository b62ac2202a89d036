/*
 * Clicking unlocks world 0, passing true as the second argument to UnlockWorld.
 */
using UnityEngine;
using MobUI.Manager;

public class UnlockFirstWorld : MonoBehaviour {	
	void OnClick(){
		MobUI.Manager.MobUILoadSaveManager.Singleton.UnlockWorld(0,true);
	}
}
