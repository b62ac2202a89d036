/*
 * Toggles the saved music setting on click and shows the Disable sprite whenever music is off;
 * Awake matches the sprite to the saved value.
 */
using UnityEngine;
using MobUI.Manager;

public class MusicButtonBehaviour : MonoBehaviour {

	
	private void Awake()
	{
		SetState();
	}
	
	
	private void OnClick () {
		bool curState = MobUILoadSaveManager.Singleton.GetMusic();
		MobUILoadSaveManager.Singleton.SetMusic(!curState);
		
		SetState();
	}
	
	private void SetState()
	{
		bool curState = MobUILoadSaveManager.Singleton.GetMusic();
		
		transform.Find("Disable").GetComponent<UISprite>().enabled = !curState;
	}
	
}
