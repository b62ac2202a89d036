/*
 * Resume button: asks the parent to run Hide if any component has it, then sets the time scale
 * back to 1.
 */
using UnityEngine;

public class GamePauseResumeButtonBehaviour : MonoBehaviour {

	void OnClick() {
		GameObject root = transform.parent.gameObject;
		root.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
		
		// Resume the game
		Time.timeScale = 1.0f;
	}
}
