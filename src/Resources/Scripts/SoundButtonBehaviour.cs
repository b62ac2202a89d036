using UnityEngine;
using MobUI.Manager;

public class SoundButtonBehaviour : MonoBehaviour {

	
	private void Awake()
	{
		// Syncs the overlay with the saved setting before the first frame.
		SetState();
	}
	
	private void OnClick () {
		bool curState = MobUILoadSaveManager.Singleton.GetSound();
		
		MobUILoadSaveManager.Singleton.SetSound(!curState);
		
		SetState();
	}
	
	private void SetState()
	{
		bool curState = MobUILoadSaveManager.Singleton.GetSound();
		
		// The Disable overlay is visible while sound is off.
		transform.Find("Disable").GetComponent<UISprite>().enabled = !curState;
	}
}
