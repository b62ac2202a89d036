/*
 * Reloads the GenericLevel scene through the popup manager on click.
 */
using UnityEngine;
using MobUI.Manager;

public class BH03RetryButtonBehaviour : MonoBehaviour {

	void OnClick(){
		MobUIPopupManager.Singleton.LoadScene("GenericLevel");
	}
}
