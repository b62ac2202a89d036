using UnityEngine;
using System.Collections;
using MobUI.Manager;

/// <summary>
/// The store's level bar: after a level-up bought in the store, it shows the level-up and unlock popups.
/// </summary>
public class LevelStatusBarBehaviour : MonoBehaviour
{
	IEnumerator PlayLevelUPAnimation(float delay)
	{
		yield return new WaitForSeconds(delay);
		MobUIRPGLevelManager.Singleton.PopupUnlockLevelUp();
	}
}
