/*
 * On click, sends a LoginEvent message to the grandparent object, and no receiver is required.
 */
using UnityEngine;

public class LeaderboardRefreshButtonBehaviour : MonoBehaviour {

	void OnClick()
	{
		transform.parent.parent.SendMessage("LoginEvent",SendMessageOptions.DontRequireReceiver);
	}
}
