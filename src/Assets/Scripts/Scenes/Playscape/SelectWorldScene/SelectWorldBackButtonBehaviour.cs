/*
 * Handles Escape on world select. validator latches true once Escape goes down while no scene is
 * loading. On the key's release it closes the store, or else the config popup, or else loads
 * MainMenu. A click loads MainMenu directly.
 */
using UnityEngine;
using MobUI.Manager;
using MobUI;

public class SelectWorldBackButtonBehaviour : MonoBehaviour 
{
	
	public UIPanel ConfigPopup;
	public StoreButtonBehaviour store;
	
	void Start()
	{
		validator = (Input.GetKeyDown(KeyCode.Escape) == true) && (MobUIPopupManager.Singleton.Loading == false);
	}
	
	
	private bool validator;
	void Update(){
		

		
		// Requiring a press before a release means a release with no prior press is ignored.
		validator = validator || Input.GetKeyDown (KeyCode.Escape) && MobUIPopupManager.Singleton.Loading == false;
		
		if (validator && (Input.GetKeyUp (KeyCode.Escape) == true) && MobUIPopupManager.Singleton.Loading == false)
		{
			if (store.AtStore)
			{
				store.AtStore = false;
				validator = false;
			}
			
			else if (ConfigPopup.gameObject.active)
				NGUITools.SetActive(ConfigPopup.gameObject, false);
			
			else MobUIPopupManager.Singleton.LoadScene("MainMenu");
			
		}
	}
	
	void OnClick() 
	{
		MobUIPopupManager.Singleton.LoadScene("MainMenu");
	}
}
