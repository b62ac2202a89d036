/*
 * On click, sends an UpgradeAccountEvent message to the grandparent, and no receiver is required.
 */
using UnityEngine;

public class LeaderboardUpgradeButtonBehaviour : MonoBehaviour {

	void OnClick()
	{
		transform.parent.parent.SendMessage("UpgradeAccountEvent",SendMessageOptions.DontRequireReceiver);
	}
}
