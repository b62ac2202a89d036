/*
 * On start, turns on the level manager's UnlimitedTimeMachine flag; this script never clears it.
 */
using UnityEngine;

public class TimeMachineTutorialBehaviour : MonoBehaviour 
{
	private void Start()
	{
		LevelManager.GetInstance().UnlimitedTimeMachine = true;
	}
}
