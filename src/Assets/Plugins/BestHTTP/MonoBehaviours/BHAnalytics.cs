/*
 * Routes analytics calls: Flurry events pass straight to the BHFlurry singleton. MobageEvent
 * builds an event table with player statistics read from the save, store and level managers and
 * writes it as JSON to the Unity log.
 */
using UnityEngine;
using GALBENO;
using System.Collections;
using MobUI;
using MobUI.JSONParser;
using System.Collections.Generic;
using MobUI.Manager;

public class BHAnalytics
{
    static BHAnalytics singleton;

    /// <summary>
    /// Lazily created; the class holds no state of its own.
    /// </summary>
    public static BHAnalytics Singleton
    {
        get
        {
            if(singleton == null)
            {
                singleton = new BHAnalytics();
            }
            return singleton;
        }
    }

    #region Flurry

    /// <summary>
    /// isTimed and parameters are forwarded unchanged; a timed event is closed with
    /// FlurryEndLogEvent using the same id.
    /// </summary>
    public void FlurryLogEvent(string id, bool isTimed = false, Dictionary<string, string> parameters = null)
    {
        MobUI.BHFlurry.Singleton.LogEvent(id, isTimed, parameters);
    }

    public void FlurryEndLogEvent(string id)
    {
        MobUI.BHFlurry.Singleton.EndEvent(id);
    }

    #endregion

    #region Playtomic

    public void PlaytomicCustomMetric(string id, string group = null, bool unique = false)
    {
    }

    public void PlaytomicLevelCounterMetric(string id, string levelName, bool unique = false)
    {
    }

    public void PlaytomicLevelAverageMetric(string id, string levelName, double value, bool unique = false)
    {
    }

    public void PlaytomicLevelRangedMetric(string id, string level, int value, bool unique = false)
    {
    }

    public void PlaytomicHeatMap(string id, string group, long x, long y)
    {
    }

    #endregion

    #region Mobage

    /// <summary>
    /// Same as the two-argument form with no payload, so evpl ends up an empty table.
    /// </summary>
    public void MobageEvent(string eventName)
    {
        MobageEvent(eventName, null);
    }

    /// <summary>
    /// Builds the event with short keys: evid the name, evcl a fixed category, asku the app id from
    /// the plugins constants, evts a timestamp, evpl the payload and plst the player statistics.
    /// </summary>
    public void MobageEvent(string eventName, Hashtable PayLoad)
    {
        Hashtable hashEvent = new Hashtable();
        hashEvent["evid"] = eventName;
        hashEvent["evcl"] = "GAME";
        hashEvent["asku"] = MobUIConstantsManager.Singleton.GetElement<string>("plugins", "MOBAGE.ANDROID.AppID");
        // Milliseconds since the Unix epoch: a tick is 100 ns, so dividing by 10000 gives
        // milliseconds; 2.5 s elapsed is 25,000,000 ticks, written as "2500".
        hashEvent["evts"] = string.Format("{0}", ((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).Ticks / 10000L));

        Hashtable eventPayload = new Hashtable();
        if(PayLoad != null)
        {
            foreach(DictionaryEntry de in PayLoad)
            {
                // Payload values equal to the empty string are sent as DEFAULT; other values are
                // copied unchanged.
                eventPayload [de.Key] = de.Value.Equals(string.Empty) ? "DEFAULT" : de.Value;
            }
        }
        hashEvent["evpl"] = eventPayload;

        Hashtable playerStat = new Hashtable();
        playerStat ["Level"] = string.Format("{0}", MobUIRPGLevelManager.Singleton.CurrentLevel);
        playerStat ["Gold"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetGold());
        // Highscore is written only when it is saved, while each counter below always gets an
        // entry, "0" when the save lacks its key.
        if(MobUILoadSaveManager.Singleton.Contains("highscore"))
        {
            playerStat ["Highscore"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetElement<int>("highscore"));
        }

        if(MobUILoadSaveManager.Singleton.Contains("potion.coin"))
        {
            playerStat ["#Potion_Coin"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetElement<int>("potion.coin"));
        } else
        {
            playerStat ["#Potion_Coin"] = "0";
        }

        if(MobUILoadSaveManager.Singleton.Contains("potion.combo"))
        {
            playerStat ["#Potion_Combo"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetElement<int>("potion.combo"));
        } else
        {
            playerStat ["#Potion_Combo"] = "0";
        }

        if(MobUILoadSaveManager.Singleton.Contains("potion.grass"))
        {
            playerStat ["#Potion_Grass"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetElement<int>("potion.grass"));
        } else
        {
            playerStat ["#Potion_Grass"] = "0";
        }

        if(MobUILoadSaveManager.Singleton.Contains("potion.ghost"))
        {
            playerStat ["#Potion_Ghost"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetElement<int>("potion.ghost"));
        } else
        {
            playerStat ["#Potion_Ghost"] = "0";
        }

        if(MobUILoadSaveManager.Singleton.Contains("potion.magneto"))
        {
            playerStat ["#Potion_Magneto"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetElement<int>("potion.magneto"));
        } else
        {
            playerStat ["#Potion_Magneto"] = "0";
        }

        if(MobUILoadSaveManager.Singleton.Contains("branch"))
        {
            playerStat ["#Branch"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetElement<int>("branch"));
        } else
        {
            playerStat ["#Branch"] = "0";
        }

        // Upgrade levels of the durable powerups, looked up by their powerup.durable.* keys.
        playerStat ["PowerupGlove"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetCurrentUpgradeLevel("powerup.durable.gloves"));
        playerStat ["PowerupShoe"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetCurrentUpgradeLevel("powerup.durable.shoes"));
        playerStat ["PowerupComboDuration"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetCurrentUpgradeLevel("powerup.durable.clock"));
        playerStat ["PowerupComboPallet"] = string.Format("{0}", MobUILoadSaveManager.Singleton.GetCurrentUpgradeLevel("powerup.durable.combo"));

        // Items
        Hashtable heads = MobUIConstantsManager.Singleton.GetElement<Hashtable>("item", "head");
        // Each head item in the item constants adds a Head_<id> entry holding its HasItem value as
        // text; an equipped one also sets EquipedHead, and the last equipped item seen wins.
        foreach(string key in heads.Keys)
        {
            Hashtable itemSettings = heads.GetElement<Hashtable>(key);
            if(itemSettings.Contains("group") && itemSettings.Contains("id"))
            {
                
                playerStat ["Head_" + itemSettings["id"]] = string.Format("{0}", MobUIStoreManager.Singleton.GetItemLocalData(itemSettings["group"] + "." + itemSettings["id"]).HasItem.ToString());
            }
            
            if(MobUIStoreManager.Singleton.GetItemLocalData(itemSettings["group"] + "." + itemSettings["id"]).IsEquipped)
            {
                playerStat ["EquipedHead"] = "Head_" + itemSettings["id"];
            }
        }

        foreach(DictionaryEntry de in playerStat)
        {
            if(playerStat[de.Key].Equals(string.Empty))
            {
                playerStat[de.Key] = "DEFAULT";
            }
        }

        // The finished event is written only to the Unity log, as JSON.
        hashEvent["plst"] = playerStat;
        
        Debug.Log(hashEvent.toJson());
    }

    #endregion
}
