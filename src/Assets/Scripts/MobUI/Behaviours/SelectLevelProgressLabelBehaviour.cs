/*
 * Shows the current world's star progress as "acquired/total", for example "12/45", read once in
 * Start.
 */
using UnityEngine;
using MobUI.Manager;

public class SelectLevelProgressLabelBehaviour : MonoBehaviour 
{	
	void Start () 
	{
		int currentWorld = MobUILoadSaveManager.Singleton.GetCurrentWorld();
		GetComponent<UILabel>().text = string.Format("{0}/{1}",
		                                             MobUILoadSaveManager.Singleton.GetTotalAcquiredStarsWorld(currentWorld),
		                                             MobUILoadSaveManager.Singleton.GetTotalStarsWorld(currentWorld));
	}
}
