/*
 * Fills the lose popup's title, shop label, level and world name from localization and constants,
 * then hides the popup.
 */
using UnityEngine;
using CandyMaze.Level;
using MobUI.Manager;

public class LoseControlBehaviour : MonoBehaviour
{
		void Awake ()
		{
				var title = transform.Find ("Title").GetComponent<UILabel> ();
				var level = transform.Find ("LevelInfo/LevelLabel").GetComponent<UILabel> ();
				var world = transform.Find ("LevelInfo/WorldLabel").GetComponent<UILabel> ();
				var label = transform.Find ("Shop/Label").GetComponent<UILabel> ();
				
				var currentWorld = MobUILoadSaveManager.Singleton.GetCurrentWorld ();
				var currentLevel = MobUILoadSaveManager.Singleton.GetCurrentLevel ();
				// The world name comes from the levels constants under worlds.{world}.name, such
				// as worlds.2.name.
				var worldName = MobUIConstantsManager.Singleton.GetElement<string> ("levels", string.Format ("worlds.{0}.name", currentWorld));
				
				title.text = "popup.game.lose.title".Localize ();
				label.text = "popup.game.lose.label".Localize ();
				// The saved level is zero-based, so level 0 is displayed as 1.
				level.text = "level".Localize () + " " + (currentLevel + 1);
				world.text = worldName;
				gameObject.SetActiveRecursively (false);
		}
}
