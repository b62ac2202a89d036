/*
 * Stores World as the current world, then loads SelectLevel, which reads it.
 */
using UnityEngine;
using MobUI.Manager;
using MobUI;

public class SelectWorldPlayButtonBehaviour : MonoBehaviour 
{	
	public int World;
	
	void OnClick() 
	{
		MobUILoadSaveManager.Singleton.SetCurrentWorld(this.World);
		MobUIPopupManager.Singleton.LoadScene("SelectLevel");		
	}
}
