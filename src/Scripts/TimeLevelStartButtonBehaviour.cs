/*
 * Starts play, clears the pause flag and removes the parent start popup.
 */
using UnityEngine;
using CandyMaze;

public class TimeLevelStartButtonBehaviour : MonoBehaviour
{
		void OnClick ()
		{
				LevelManager.GetInstance ().IsPlaying = true;
				LevelManager.GetInstance ().OnPauseStatus = false;                
				Destroy (transform.parent.gameObject);
		}
}
