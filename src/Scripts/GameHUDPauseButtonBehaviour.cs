/*
 * The pause HUD button shows the pause popup on click. Escape closes an open tutorial first, and
 * otherwise toggles the popup. Show, Hide and ShowImmediate are sent as messages, so the popup's
 * own scripts react to them.
 */
using UnityEngine;
using MobUI.Manager;

public class GameHUDPauseButtonBehaviour : MonoBehaviour
{	
		public GameObject pause;
		public GameObject[] tutorials;
		private bool validator;

		void Start ()
		{
				// validator latches an Escape press made while nothing is loading; Update acts
				// only on the later release.
				validator = Input.GetKeyDown(KeyCode.Escape)  && !MobUIPopupManager.Singleton.Loading;
		}

		private bool tutorialActive ()
		{
				// An empty tutorials array counts as no tutorial being active.
				foreach(GameObject tutorial in tutorials){
						if (tutorial.active)
								return true;
				}
				return false;
		}
	
		private void tutorialActiveProcess ()
		{
				foreach(GameObject tutorial in tutorials){
						if (tutorial.active)
								tutorial.SetActiveRecursively (false);
				}
		
				// Closing a tutorial with Escape also resumes play and clears the pause state.
				LevelManager.GetInstance ().IsPlaying = true;
				LevelManager.GetInstance().OnPauseStatus = false;
		}
		
		void Update ()
		{
				validator = validator || Input.GetKeyDown(KeyCode.Escape)  && !MobUIPopupManager.Singleton.Loading;
				if (validator && Input.GetKeyUp(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading) {
						// Tutorials take priority over the pause popup, so one Escape never closes
						// both.
						if (tutorialActive ()) {
								tutorialActiveProcess ();
						} else if (pause.active) {
								pause.SendMessage ("Hide", SendMessageOptions.DontRequireReceiver);
								Time.timeScale = 1.0f;
						} else {
								pause.SetActiveRecursively (true);
								pause.SendMessage ("Show", SendMessageOptions.DontRequireReceiver);
						}
				}
		}
	
		void OnClick ()
		{
				pause.SetActiveRecursively (true);
				pause.SendMessage ("Show", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Unity passes false when the application resumes, so the popup is shown through
		/// ShowImmediate when the player comes back.
		/// </summary>
		private void OnApplicationPause(bool focus){
			if (!focus) {
				pause.SetActiveRecursively (true);
				pause.SendMessage ("ShowImmediate", SendMessageOptions.DontRequireReceiver);
			}
		}
}
