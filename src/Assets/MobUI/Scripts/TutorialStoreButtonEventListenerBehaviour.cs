/*
 * On click, sends the configured method name as a message to the receiver, if one is set.
 */
using UnityEngine;

public class TutorialStoreButtonEventListenerBehaviour : MonoBehaviour 
{
	public string EventMethod;
	public GameObject EventReceiver;
	
	void OnClick()
	{
		if (EventReceiver != null)
		{
			EventReceiver.SendMessage(EventMethod, SendMessageOptions.DontRequireReceiver);
		}
	}
}
