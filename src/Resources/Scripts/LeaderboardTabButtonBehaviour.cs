/*
 * On click, reports itself to the grandparent as ClickTab. SetActiveState swaps the background
 * sprite and depth, and disables the collider on the selected tab.
 */
using UnityEngine;


public class LeaderboardTabButtonBehaviour : MonoBehaviour {

	public string SelectedSprite;
	public string NormalSprite;

	void OnClick()
	{
		transform.parent.parent.SendMessage("ClickTab",this.gameObject,SendMessageOptions.DontRequireReceiver);
	}
	
	
	void SetActiveState(bool state)
	{
		this.collider.enabled = !state;
		
		transform.Find("Background").GetComponent<UISprite>().spriteName = state ? SelectedSprite : NormalSprite;
	    
		transform.Find("Background").GetComponent<UISprite>().depth = state ? -1:-2;
	}
	
}
