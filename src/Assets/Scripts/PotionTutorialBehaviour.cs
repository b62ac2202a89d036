/*
 * On start, turns on the level manager's UnlimitedPotions flag; this script never clears it.
 */
using UnityEngine;

public class PotionTutorialBehaviour : MonoBehaviour 
{
	private void Start()
	{
		LevelManager.GetInstance().UnlimitedPotions = true;
	}
}
