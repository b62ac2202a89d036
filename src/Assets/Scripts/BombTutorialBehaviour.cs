/*
 * On start, turns on the level manager's UnlimitedBombs flag; this script never clears it.
 */
using UnityEngine;

public class BombTutorialBehaviour : MonoBehaviour 
{
	private void Start()
	{
		LevelManager.GetInstance().UnlimitedBombs = true;
	}
}
