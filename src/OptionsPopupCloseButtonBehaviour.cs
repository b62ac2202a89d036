/*
 * Clicking this object hides its parent game object through NGUITools.
 */
using UnityEngine;

public class OptionsPopupCloseButtonBehaviour : MonoBehaviour {

	void OnClick()
	{
        NGUITools.SetActive(this.transform.parent.gameObject, false);
	}

}
