/*
 * Lazily created singleton that adds one to the save manager's current world and level, so a
 * stored 0 returns 1.
 */
using UnityEngine;
using MobUI.Manager;

public class GameManager {

	protected static GameManager instance;

	private GameManager() { instance = this; }

	public static GameManager GetInstance(){
		return (instance != null) ? instance : new GameManager ();

	}
	
	public int GetSelectedWorld(){
		return (MobUILoadSaveManager.Singleton.GetCurrentWorld ()+1);		
	} 

	public int GetSelectedLevel(){
		return (MobUILoadSaveManager.Singleton.GetCurrentLevel () +1);
	}

}
