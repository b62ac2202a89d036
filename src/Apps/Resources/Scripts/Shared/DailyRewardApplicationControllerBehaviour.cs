/*
 * Unity passes false to OnApplicationPause on resume. At that point, if a daily reward is
 * available, MainMenu is reloaded while the popup manager's Loading flag is held. Then GL state is
 * cleared, unused assets are unloaded and a collection is forced.
 */
using System;
using System.Collections;
using MobUI.Manager;
using UnityEngine;

public class DailyRewardApplicationControllerBehaviour : MonoBehaviour
{

    private IEnumerator OnApplicationPause(bool focus)
    {
        if (!focus)
        {
            if (MobUILoadSaveManager.Singleton.CheckDailyAvailable())
            {
                MobUIPopupManager.Singleton.Loading = true;
                AsyncOperation async = Application.LoadLevelAsync("MainMenu");
                yield return async;
                MobUIPopupManager.Singleton.Loading = false;
            }
        }

        GL.InvalidateState();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }



}
