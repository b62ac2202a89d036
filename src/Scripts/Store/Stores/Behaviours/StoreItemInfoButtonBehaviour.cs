/*
 * Forwards a click to the parent's OnClick, ignoring clicks within 0.3 s of the last forwarded
 * one.
 */
using UnityEngine;

public class StoreItemInfoButtonBehaviour : MonoBehaviour
{
	private float lastTime = float.MinValue;	
	
	private void OnClick()
	{
		if (Time.time - this.lastTime > 0.3f)
		{
			this.lastTime = Time.time;
			this.transform.parent.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
			
		}
	}
}
