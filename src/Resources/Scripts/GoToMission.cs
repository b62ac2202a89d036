/*
 * On click, opens the game page through the plugin and logs a Missions/Launched event.
 */
using UnityEngine;

public class GoToMission : MonoBehaviour {

	void OnClick()
	{
		GALBENO.PlayscapePlugin.Singleton.ShowGamePage();
		GALBENO.PlayscapePlugin.Singleton.Analytics("Missions/Launched");
	}

}
