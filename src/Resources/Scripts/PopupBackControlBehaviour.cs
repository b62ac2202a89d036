/*
 * On Awake, registers this object as the popup of the store back button, if an instance exists.
 */
using UnityEngine;

public class PopupBackControlBehaviour : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(StoreBackButtonBehaviour.Instance != null)
		{
			StoreBackButtonBehaviour.Instance.Popup = this.gameObject;
		}
	}
}
