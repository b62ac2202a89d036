/*
 * On Awake, caches the saved star count for the current world and level in starOnInit, then
 * records that level as the last one played.
 */
using UnityEngine;
using MobUI.Manager;

public class LevelStarControl : MonoBehaviour {
	
	// Start amount of stars
	public int starOnInit;
	
	// Use this for initialization
	void Awake () {
		starOnInit = MobUILoadSaveManager.Singleton.GetStarsLevel(MobUILoadSaveManager.Singleton.GetCurrentWorld(), MobUILoadSaveManager.Singleton.GetCurrentLevel());
		MobUILoadSaveManager.Singleton.SetLastPlay(MobUILoadSaveManager.Singleton.GetCurrentWorld(), MobUILoadSaveManager.Singleton.GetCurrentLevel());
	}
}
