/*
 * Closes the challenge popup by playing its BringWinPanel clip backwards. After the clip's length
 * has passed, it hides the popup and shows victory.
 */
using UnityEngine;
using System.Collections;

public class BH03CloseChallengePopupButtonBehaviour : MonoBehaviour {
	
	void OnClick()
	{
		var popup = transform.parent.parent.GetComponent<ChallengeControlBehaviour>();

		popup.animation["BringWinPanel"].speed = -1;
		// A negative speed, started at the clip's end, plays the clip in reverse.
		popup.animation["BringWinPanel"].time  = popup.animation["BringWinPanel"].length;
		popup.animation.Play();

		StartCoroutine(WaitThenVictory());
	}

	public IEnumerator WaitThenVictory()
	{
		var popup = transform.parent.parent.GetComponent<ChallengeControlBehaviour>();
		yield return new WaitForSeconds(popup.animation["BringWinPanel"].length);

		popup.gameObject.SetActiveRecursively(false);
		LevelManager.GetInstance().ShowVictory ();
	}
}
