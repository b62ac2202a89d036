/*
 * Handles the Escape key according to Type: CLOSE asks to quit, BACK loads LastScene and SHOP
 * calls BackStore. A SHOP instance sets IsShopActive on every instance while it exists, which
 * blocks the CLOSE and BACK handling. Escape is ignored while the popup manager's Loading flag is
 * set.
 */
using System;
using MobUI.Manager;
using UnityEngine;

public class SceneBackControlBehaviour : MonoBehaviour
{
    public BackType Type;
    public string LastScene;

    private bool isShopActive = false;
    /// <summary>
    /// Set while the quit popup is open so repeated Escape presses do not stack popups; both popup
    /// callbacks clear it.
    /// </summary>
    private bool popupActived = false;

    public bool IsShopActive
    {
        get { return isShopActive; }
        set { isShopActive = value; }
    }

    private void Awake()
    {
        if (Type == BackType.SHOP)
        {
            // Includes this instance. Instances created after this Awake keep the default false.
            foreach (SceneBackControlBehaviour script in (SceneBackControlBehaviour[])FindObjectsOfType(typeof(SceneBackControlBehaviour)))
            {
                script.IsShopActive = true;
            }
        }
      
    }

    private void OnDestroy()
    {
        if (Type == BackType.SHOP)
        {
            foreach (SceneBackControlBehaviour script in (SceneBackControlBehaviour[])FindObjectsOfType(typeof(SceneBackControlBehaviour)))
            {
                script.IsShopActive = false;
            }
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading)
        {
            switch (Type)
            {
                case BackType.CLOSE:
                    if (!IsShopActive)
                        ShowClose();
                    break;
                case BackType.SHOP:
                    BackStore();
                    break;
                case BackType.BACK:
                    if (!IsShopActive)
                        Application.LoadLevel(LastScene);
                    break;
            }
        }
    }

    public void ShowClose()
    {
        if (!popupActived)
        {
            MobUIPopupManager.Singleton.ShowAlertPopup("quit.title".Localize(), "quit.message".Localize(), "quit.no".Localize(),
                    (GameObject button) =>
                    {
                        // The first callback quits the application; the second only clears the
                        // flag.
                        popupActived = false;
                        Application.Quit();
                    },
                    "quit.yes".Localize()
                , (GameObject button) =>
                {
                    popupActived = false;
                });
            popupActived = true;
        }
    }

    /// <summary>
    /// If a temp "LastSceneCamera" entry exists, it sends analytics, destroys the topmost ancestor
    /// of this object and re-enables the saved UICamera and its Camera. Otherwise it loads
    /// MainMenu. The key is removed in both cases.
    /// </summary>
    public void BackStore()
    {
        if (MobUILoadSaveManager.Singleton.ContainsTemp("LastSceneCamera"))
        {
            if (!MobUILoadSaveManager.Singleton.GetElement<string>("PlayscapeOutaftertryBuy").Equals(string.Empty))
            {
                GALBENO.PlayscapePlugin.Singleton.Analytics(MobUILoadSaveManager.Singleton.GetElement<string>("PlayscapeOutaftertryBuy"));
            }

            if (!MobUILoadSaveManager.Singleton.ContainsTemp("PlayscapeAnalyticsBuyAnything") || !MobUILoadSaveManager.Singleton.GetTempElement<Boolean>("PlayscapeAnalyticsBuyAnything"))
            {
                // Sent when no purchase flag is stored or the flag is false. E.g. LastSceneID 3,
                // CurrentCoins 10 and gold 200 give
                // "Price1/Store/Src3/CloseAtOnce/Coins10/Bucks200".
                GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/CloseAtOnce/Coins{1}/Bucks{2}", MobUILoadSaveManager.Singleton.GetTempElement<Int32>("LastSceneID"), GALBENO.PlayscapePlugin.Singleton.CurrentCoins, MobUILoadSaveManager.Singleton.GetGold()));
            }

            // Starts from the parent, so this object must not be a root; it climbs until the
            // parent is null.
            Transform result = this.transform.parent;
        
            while (result.parent != null)
            {
                result = result.parent;
            }
        
            UnityEngine.Object.Destroy(result.gameObject);
        
            UICamera lastscenecamera = MobUILoadSaveManager.Singleton.GetTempElement<UICamera>("LastSceneCamera");
            lastscenecamera.enabled = true;
            lastscenecamera.camera.enabled = true;
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }

        MobUILoadSaveManager.Singleton.RemoveTempKey("LastSceneCamera");
    }
}
