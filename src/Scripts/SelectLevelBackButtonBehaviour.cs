/*
 * Handles Escape on the level-select screen. A release closes the store view if it is open,
 * otherwise hides the config popup if it is shown, otherwise loads SelectWorld. Clicking the
 * button also loads SelectWorld.
 */
using UnityEngine;
using MobUI.Manager;

public class SelectLevelBackButtonBehaviour : MonoBehaviour 
{
    public UIPanel ConfigPopup;

    public StoreButtonBehaviour store;

    // Android BackButton Fix
    private bool validator;

    private void OnClick()
    {
        MobUIPopupManager.Singleton.LoadScene("SelectWorld");
    }

    private void Start()
    {
        validator = Input.GetKeyDown(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading;
    }

    private void Update()
    {
        // Latches once Escape is pressed while no scene is loading, so only a release that follows
        // a press seen here can act.
        validator = validator || (Input.GetKeyDown(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading);

        if (validator && Input.GetKeyUp(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading)
        {
            if (store.AtStore)
            {
                store.AtStore = false;

                // Only the store branch clears the latch; the other branches leave it set.
                validator = false;
            }
            else if (ConfigPopup.gameObject.active)
            {
                NGUITools.SetActive(ConfigPopup.gameObject, false);
            }
            else
            {
                MobUIPopupManager.Singleton.LoadScene("SelectWorld");
            }
        }
    }
}
