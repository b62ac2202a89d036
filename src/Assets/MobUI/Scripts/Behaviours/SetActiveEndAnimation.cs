/*
 * Activates the object on Show, but deactivates it only after a hide tween reports
 * HideAnimationFinish.
 */
using UnityEngine;

public class SetActiveEndAnimation : MonoBehaviour {

	void Show(){
		gameObject.SetActiveRecursively(true);
	}
	
	void ShowImmediate(){
		gameObject.SetActiveRecursively(true);
	}

	void HideAnimationFinish(){
		gameObject.SetActiveRecursively(false);
	}
}
