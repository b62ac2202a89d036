/*
 * Titles the screen with the one-based current world number and its localized name: world index 0
 * shows "1. " followed by the name.
 */
using System;
using UnityEngine;
using MobUI.Manager;

public class SelectLevelTitleLabelBehaviour : MonoBehaviour 
{
	void Awake () 
	{
		int currentWorld = MobUILoadSaveManager.Singleton.GetCurrentWorld();
		string worldKey = MobUIConstantsManager.Singleton.GetElement<String>("levels",string.Format("worlds.{0}.name",currentWorld));
		GetComponent<UILabel>().text = String.Format("{0}. {1}",currentWorld + 1, (worldKey).Localize());
	}
}
