/*
 * On click, plays a video ad when one is available and otherwise shows a localized no-video alert.
 */
using MobUI.Manager;
using UnityEngine;

public class FreeGoldButtonBehaviour : MonoBehaviour
{

    public FreeGoldButtonBehaviour()
    { }

    private void OnClick()
    {

        if (BHAds.Singleton.HasVideo())
        {
            // The first callback adds 25 gold and logs the new total, so gold 100 becomes 125 and
            // the event reads "AwardedBucks/25/Bucks125". The second callback does nothing.
            BHAds.Singleton.ShowVideoAds(() =>
                                                 {
                                                     MobUILoadSaveManager.Singleton.SetGold(MobUILoadSaveManager.Singleton.GetGold() + 25);
                                                     GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("AwardedBucks/25/Bucks{0}", MobUILoadSaveManager.Singleton.GetGold()));                                                     
                                                 }, 
                                                 () =>
                                                 {

                                                 });
        }
        else
        {
            MobUIPopupManager.Singleton.ShowAlertPopup("popup.freecoins.novideo.title".Localize(),
                "popup.freecoins.novideo.text".Localize(), "popup.freecoins.novideo.ok".Localize(), null);
        }
        
    }

}
