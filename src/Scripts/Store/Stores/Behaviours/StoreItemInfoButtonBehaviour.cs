using UnityEngine;

public class StoreItemInfoButtonBehaviour : MonoBehaviour
{
	private float lastTime = float.MinValue;	
	
	private void OnClick()
	{
		float lt = this.lastTime;
		if (Time.time - lt > 0.3f)
		{
			this.lastTime = Time.time;
			this.transform.parent.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
			
		}
	}
}
