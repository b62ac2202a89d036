/*
 * Receives the Show, ShowImmediate and HideAnimationFinish messages and mirrors them into
 * LevelManager's pause flag. It does nothing when there is no LevelManager.
 */
using UnityEngine;
using CandyMaze;

public class PausePopupControlBehaviour : MonoBehaviour
{	
	void Show ()
	{
		if (LevelManager.GetInstance () != null) {
			LevelManager.GetInstance ().OnPauseStatus = true;
		}
	}

	void ShowImmediate ()
	{
		if (LevelManager.GetInstance () != null) {
			LevelManager.GetInstance ().OnPauseStatus = true;
		}
	}

	void HideAnimationFinish ()
	{
		if (LevelManager.GetInstance () != null) {
			LevelManager.GetInstance ().OnPauseStatus = false;
		}
	}
}
