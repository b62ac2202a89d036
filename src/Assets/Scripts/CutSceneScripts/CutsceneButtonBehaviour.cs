/*
 * Leaves the cutscene on a click or on an Escape press and release. Either way it clears
 * hasCutSceneActived, then shows victory or loads GenericLevel.
 */
using UnityEngine;
using CandyMaze;
using MobUI.Manager;

public class CutsceneButtonBehaviour : MonoBehaviour 
{
		private bool validator;
	
		void Start ()
		{
				validator = Input.GetKeyDown (KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading;
		}
	
		void Update ()
		{
				// The flag latches once Escape goes down while nothing is loading, so a release in
				// a later frame still counts.
				validator = validator || Input.GetKeyDown (KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading;
				if (validator && Input.GetKeyUp (KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading) {
						MobUILoadSaveManager.Singleton.SetTempElement ("hasCutSceneActived", false);
						int currentLevel = MobUILoadSaveManager.Singleton.GetCurrentLevel () + 1;
						// A next level of 50 means the saved level was 49; in that case this UI
						// root is destroyed and victory is shown instead of loading a level.
						if (currentLevel == 50) {
								GameObject.Destroy (NGUITools.FindInParents<UIRoot> (gameObject).gameObject);
								LevelManager.GetInstance ().ShowVictory ();
						} else { 
								Application.LoadLevel ("GenericLevel");
						}
				}
		}
	
		void OnClick ()
		{
				MobUILoadSaveManager.Singleton.SetTempElement ("hasCutSceneActived", false);
				int currentLevel = MobUILoadSaveManager.Singleton.GetCurrentLevel () + 1;
				if (currentLevel == 50) {
						GameObject.Destroy (NGUITools.FindInParents<UIRoot> (gameObject).gameObject);
						LevelManager.GetInstance ().ShowVictory ();
				} else { 
						Application.LoadLevel ("GenericLevel");
				}
		}
}
