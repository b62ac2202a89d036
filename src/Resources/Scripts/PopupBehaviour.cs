/*
 * Handles the Escape key: a press arms validator, and the release then leaves the store, closes
 * the config popup or toggles the exit popup, in that order of priority. Both presses and releases
 * are ignored while the popup manager is loading.
 */
using UnityEngine;
using GALBENO;
using MobUI.Manager;



public class PopupBehaviour : MonoBehaviour
{
	public UIPanel ExitPopup;

	public UIPanel ConfigPopup;
	
	public StoreButtonBehaviour store;
	
	private bool validator = false; // hack  
	
	private void Start()
    {
		if(!MobUILoadSaveManager.Singleton.ContainsTemp("AtStore"))
		{
			MobUILoadSaveManager.Singleton.SetTempElement<bool>("AtStore",false);	
		}
		
		validator = Input.GetKeyDown(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading;
    }

    private void Update()
    {
		//hack to avoid double Escape press
		validator = validator || (Input.GetKeyDown(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading);
		
			// validator is cleared only in the store branch, so once it is set, later releases act
			// without a fresh press being seen.
			if (validator && Input.GetKeyUp(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading)
            {
				if(MobUILoadSaveManager.Singleton.GetTempElement<bool>("AtStore"))
				{
					store.AtStore = MobUILoadSaveManager.Singleton.GetTempElement<bool>("AtStore");
					validator = false;
				}
				else if(ConfigPopup.gameObject.active)
				{
					NGUITools.SetActive(ConfigPopup.gameObject, false);
				}
				else
				{
					NGUITools.SetActive(ExitPopup.gameObject, !ExitPopup.gameObject.active);
				}
            }
    }
}
