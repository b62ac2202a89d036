/*
 * Runs a daily-reward panel. Start asks the save manager whether to show it; if so it fills the
 * panel for the saved current day, otherwise it shows the promotional popup and destroys itself.
 * SetData reads the day table, labels the day widgets under "Elements" and draws today's reward
 * into rewardData through GetRewardData. GetRewardEvent is reached by message from a child button.
 * It adds the reward amount to the saved count under the reward's id, saves today and shows the
 * promotional popup. On day index 4 the claim goes through a popup instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MobUI.Manager;
using UnityEngine;

public class BH03DailyRewardControlBehaviour : MonoBehaviour
{

    /// <summary>
    /// Day table from the "dailyreward" constants, indexed by currentDay; each entry is a Hashtable
    /// holding a "rewards" list.
    /// </summary>
    private ArrayList data;
    /// <summary>
    /// Children of "Elements" in hierarchy order. A child's list index is compared with currentDay,
    /// so the order must follow the days.
    /// </summary>
    private List<GameObject> dayInfo;
    private int currentDay;

    /// <summary>
    /// The reward is chosen once in SetData and read later by GetRewardInfo and GetRewardEvent.
    /// </summary>
    private Hashtable rewardData;

    public ArrayList Data
    {
        get { return data; }
        set { data = value; }
    }

    public List<GameObject> DayInfo
    {
        get { return dayInfo; }
        set { dayInfo = value; }
    }

    private void Start()
    {
        CheckRegisteredNotification();
        if (MobUILoadSaveManager.Singleton.ShowDaily())
        {
            gameObject.SetActiveRecursively(true);
            this.dayInfo = new List<GameObject>();
            this.currentDay = MobUILoadSaveManager.Singleton.GetCurrentDay();
            SetData();
        }
        else
        {
            MobUIPopupManager.Singleton.ShowPromotionalPopup();
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    private void OnDestroy()
    {
        this.data = null;
        this.dayInfo = null;
        this.rewardData = null;
    }

    private void GetRewardEvent()
    {
        // On day 4 the grant, SaveToday and the promotional popup all run in the popup button
        // callback, and the early return skips the calls at the end of the method.
        if (currentDay == 4)
        {
            int rewardAmmount = this.rewardData.GetElement<int>("ammount");

            List<ImageInfo> images = new List<ImageInfo>();
            images.Add(new ImageInfo(rewardData.GetElement<string>("image"), rewardAmmount, string.Empty));

            MobUIPopupManager.Singleton.ShowPopup(
                "dailyreward.title".Localize(),
                GetRewardInfo(),
                "dailyreward.button".Localize(),
                (GameObject go) =>
                {
                    string persistID = this.rewardData["id"].ToString();

                    // A missing id is seeded with 0 so the read below finds a value; e.g. owned 2
                    // and amount 3 store 5.
                    if (!MobUILoadSaveManager.Singleton.Contains(persistID))
                    {
                        MobUILoadSaveManager.Singleton.SetElement<int>(persistID, 0);
                    }

                    int owned = MobUILoadSaveManager.Singleton.GetElement<int>(persistID);
                    MobUILoadSaveManager.Singleton.SetElement<int>(persistID, owned + rewardAmmount);

                    UnityEngine.Object.Destroy(go.transform.parent.gameObject);
                    UnityEngine.Object.Destroy(this.gameObject);
                    MobUILoadSaveManager.Singleton.SaveToday();
                    MobUIPopupManager.Singleton.ShowPromotionalPopup();
                },
                null, null, images);

            images.Clear();
            images = null;
            // Hides the panel while the popup is open; the callback destroys it after the claim.
            this.gameObject.SetActiveRecursively(false);
            return;
        }
        else
        {
            string persistID = this.rewardData["id"].ToString();

            if (!MobUILoadSaveManager.Singleton.Contains(persistID))
            {
                MobUILoadSaveManager.Singleton.SetElement<int>(persistID, 0);
            }


            int rewardAmmount = this.rewardData.GetElement<int>("ammount");
            int owned = MobUILoadSaveManager.Singleton.GetElement<int>(persistID);
            MobUILoadSaveManager.Singleton.SetElement<int>(persistID, owned + rewardAmmount);

            UnityEngine.Object.Destroy(this.gameObject);
        }

        MobUILoadSaveManager.Singleton.SaveToday();
        MobUIPopupManager.Singleton.ShowPromotionalPopup();
    }

    public void SetData()
    {
        this.Data =
            MobUIConstantsManager.Singleton.GetElement<ArrayList>("dailyreward", "elements");

        Transform elements = this.transform.Find("Elements");

        for (int i = 0; i < elements.childCount; i++)
        {
            dayInfo.Add(elements.GetChild(i).gameObject);
        }

        for (int i = 0; i < dayInfo.Count; i++)
        {
            GameObject info = this.dayInfo[i];

            UIWidget background = info.transform.Find("Base").GetComponent<UIWidget>();

            // "Selected" is a child of the panel, not of the day entry; it is moved over the Base
            // widget of today's entry.
            Transform selected = this.transform.Find("Selected");

            string textToShow = string.Empty;

            // Only the three slots around currentDay get a subtitle. E.g. currentDay 2 labels
            // index 1 yesterday, 2 today and 3 tomorrow, and the others stay empty.
            if ((i - 1) == currentDay)
            {
                textToShow = "dailyreward.tomorrow".Localize();
            }
            else if (i == currentDay)
            {
                textToShow = "dailyreward.today".Localize();
                selected.position = background.transform.position;
            }
            else if ((i + 1) == currentDay)
            {
                textToShow = "dailyreward.yesterday".Localize();
            }

            info.transform.Find("Subtitle").GetComponent<UILabel>().text = textToShow;
        }

        this.rewardData = GetRewardData();

        string reward = string.Empty;

        if (currentDay == 4)
        {
            reward = "dailyreward.unknownprize".Localize();
        }
        else
        {
            reward = GetRewardInfo();
        }

        this.transform.Find("ItemDescription").GetComponent<UILabel>().text = reward;
    }

    public Hashtable GetRewardData()
    {
        ArrayList rewards = ((Hashtable)this.Data[currentDay]).GetElement<ArrayList>("rewards");

        Hashtable reward = null;

        // SE SOMENTE UM EST ÁATIVO, RETORNA ELE
        if (rewards.Count == 1)
        {
            reward = rewards[0] as Hashtable;
        }
        // APLICANDO ALGORITMO DE CHANCE + SORTEIO
        else
        {
            int total = 0;

            foreach (Hashtable r in rewards)
            {
                total += r.GetElement<int>("chance");
            }

            // With ints, Random.Range excludes the upper bound, so sort is 0..total-1. The first
            // entry whose chance drives sort below zero wins. E.g. chances 10, 30, 60 and sort 45
            // give 35, 5, -55, choosing the third. A total of 0 keeps the last entry, and an empty
            // list returns null.
            int sort = UnityEngine.Random.Range(0, total);

            foreach (Hashtable r in rewards)
            {
                reward = r;

                sort -= r.GetElement<int>("chance");

                if (sort < 0)
                {
                    break;
                }
            }
        }

        return reward;
    }

    /// <summary>
    /// The amount is prefixed unless it is exactly 1: amount 3 gives "3 " plus the localized name,
    /// and amount 1 gives the name alone.
    /// </summary>
    public string GetRewardInfo()
    {
        string result = this.rewardData.GetElement<string>("name").Localize();
        int amount = this.rewardData.GetElement<int>("ammount");

        if (amount != 1)
            result = string.Format("{0} {1}", amount, result);

        return result;
    }

    #region CheckRegisteredNotification

    public void CheckRegisteredNotification()
    {
        RemoveEvent();
        RegisterEvent();
    }

    private void RegisterEvent()
    {
    }

    private void RemoveEvent()
    {
    }

    #endregion

}
