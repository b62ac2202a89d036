/*
 * Stores the current world under lastWorldPlayed through SetElement when the object wakes.
 */
using UnityEngine;
using MobUI.Manager;

public class LastPlayedWorldSaveStateBehaviour : MonoBehaviour
{
	void Awake () {
		MobUILoadSaveManager.Singleton.SetElement("lastWorldPlayed", MobUILoadSaveManager.Singleton.GetCurrentWorld());
	}
}
