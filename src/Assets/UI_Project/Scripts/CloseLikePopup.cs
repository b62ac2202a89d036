/*
 * Logs an analytics event, then hides the parent popup object.
 */
using UnityEngine;

public class CloseLikePopup : MonoBehaviour {

	void OnClick() {
		GALBENO.PlayscapePlugin.Singleton.Analytics (string.Format ("FacebookPopUp/0/PlayscapePage"));
		NGUITools.SetActive (transform.parent.gameObject, false);
	}
}
