/*
 * Hides the shared UnlockBar, found three levels up, when this element gains focus. wasFocused
 * starts true, so a first OnFocus(true) does nothing.
 */
using UnityEngine;
using MobUI.Manager;

public class SelectWorldRateElementBehaviour : MonoBehaviour 
{
	private GameObject Unlockbar;
	
	void Awake () 
	{
		this.Unlockbar = this.transform.Find("../../../UnlockBar").gameObject;
		this.wasFocused = true;
	}
	
	private bool wasFocused;
	void OnFocus(bool IsFocused)
	{
		if(IsFocused != this.wasFocused)
		{
			if(IsFocused == true)
			{
				this.Unlockbar.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
			}
		}
		this.wasFocused = IsFocused;
	}
}
