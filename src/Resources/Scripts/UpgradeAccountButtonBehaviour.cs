/*
 * Accepts the button's OnClick message and takes no action.
 */
using UnityEngine;

public class UpgradeAccountButtonBehaviour : MonoBehaviour {
	
	private void OnClick() {
    }
}
