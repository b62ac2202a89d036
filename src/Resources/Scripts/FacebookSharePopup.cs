/*
 * Clicking this object hides its parent game object through NGUITools.
 */
using UnityEngine;

public class FacebookSharePopup : MonoBehaviour {

	
	void OnClick()
	{
		NGUITools.SetActive(this.transform.parent.gameObject, false);
	}

}
