/*
 * Clicking shows the assigned bhPopup panel through NGUITools.
 */
using UnityEngine;

public class OptionsPopupButtonBehaviour : MonoBehaviour {

	public UIPanel bhPopup;

	void OnClick()
	{
		NGUITools.SetActive(bhPopup.gameObject, true);
	}

}
