/*
 * Runs a daily-reward panel. Start shows it for the saved current day, or else shows the
 * promotional popup and destroys it. SetData marks past days with "Check" and today with
 * "Selected", and always shows the unknown-prize text. GetRewardEvent is reached by message from a
 * child button. It draws the reward again, looks up its store item and shows a popup. The popup
 * button adds the amount to the item's saved count, saves today and shows the promotional popup.
 * When a day has more than one reward, the pool is filtered by the player's RPG level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MobUI.Manager;
using MobUI.Manager.Data;
using UnityEngine;

public class XmasDailyRewardControlBehaviour : MonoBehaviour
{

    private ArrayList data;
    private List<GameObject> dayInfo;
    private int currentDay;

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

        CheckRegisteredNotification();
    }

    private void OnDestroy()
    {

        this.data = null;
        this.dayInfo = null;
        this.rewardData = null;
    }

    /// <summary>
    /// Calls GetRewardData again, so with several rewards the claimed one is a fresh draw and may
    /// differ from the one drawn in SetData.
    /// </summary>
    private void GetRewardEvent()
    {

        // RESGATAR PRÊMIO NORMAL
        rewardData = GetRewardData();
        int rewardAmmount = this.rewardData.GetElement<int>("ammount");
        string persistID = this.rewardData.GetElement<string>("id");

        // Store data for the reward id supplies the image, the display name and the PersistID that
        // the amount is saved under.
        MobUIStoreItem storeItem = MobUIStoreManager.Singleton.GetItemLocalData(persistID);

        string title = "dailyreward.title".Localize();
        string message = GetRewardInfo(storeItem, rewardAmmount);

        List<ImageInfo> images = new List<ImageInfo>();
        images.Add(new ImageInfo(storeItem.ImagePath, rewardAmmount, storeItem.DisplayName));

        MobUIPopupManager.Singleton.ShowPopup(
            title,
            message,
            "dailyreward.button".Localize(),
            (GameObject go) =>
            {
                // A missing count is seeded with 0; e.g. owned 4 and amount 2 store 6.
                if (!MobUILoadSaveManager.Singleton.Contains(storeItem.PersistID))
                {
                    MobUILoadSaveManager.Singleton.SetElement<int>(storeItem.PersistID, 0);
                }

                int owned = MobUILoadSaveManager.Singleton.GetElement<int>(storeItem.PersistID);
                owned += rewardAmmount;

                MobUILoadSaveManager.Singleton.SetElement<int>(storeItem.PersistID, owned);

                // Destroys only the popup, the parent of the clicked object; this panel stays
                // inactive rather than destroyed.
                UnityEngine.Object.Destroy(go.transform.parent.gameObject);
                MobUILoadSaveManager.Singleton.SaveToday();
                MobUIPopupManager.Singleton.ShowPromotionalPopup();

            }, null, null, images);

        images.Clear();
        images = null;

        // Hides the panel while the popup is open.
        gameObject.SetActiveRecursively(false);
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
            UIWidget arrow = info.transform.Find("Arrow").GetComponent<UIWidget>();

            background.color = Color.white;
            arrow.color = Color.white;

            string textToShow = string.Empty;

            // MARCAR CAIXAS COMO COMPLETADAS
            info.transform.Find("Check").gameObject.SetActiveRecursively(
                    (i < currentDay));

            // MARCAR CAIXA ATUAL
            info.transform.Find("Selected").gameObject.SetActiveRecursively(
                (i == currentDay));
        }

        // This draw is not used for the text, which always hides the prize; GetRewardEvent draws
        // again.
        this.rewardData = GetRewardData();

        // MARCAR ITEM ATUAL
        string reward = string.Empty;

        reward = "dailyreward.unknownprize".Localize();

        this.transform.Find("ItemDescription").GetComponent<UILabel>().text = reward;
    }

    public Hashtable GetRewardData()
    {

        // Works on a copy, so removing level-locked rewards below cannot change the list returned
        // by the constants manager.
        ArrayList rewards = new ArrayList(((Hashtable)this.Data[currentDay]).GetElement<ArrayList>("rewards"));

        Hashtable reward = null;

        // SE SOMENTE UM EST ÁATIVO, RETORNA ELE
        if (rewards.Count == 1)
        {
            // A single reward is returned without the level check.
            reward = rewards[0] as Hashtable;
        }
        else
        {
            // VERIFICA QUAL REWARD É MAIOR QUE O NIVEL DO USUARIO E REMOVE
            ArrayList itemsToRemove = new ArrayList();
            foreach (Hashtable r in rewards)
            {
                string persistID = r.GetElement<string>("id");
                MobUIStoreItem storeItem = MobUIStoreManager.Singleton.GetItemLocalData(persistID);

                // VERIFICA SE O NIVEL É PERMITIDO
                if (storeItem.RequiredLevel > MobUILoadSaveManager.Singleton.GetRPGLevel())
                {
                    itemsToRemove.Add(r);
                }
            }

            // REMOVE OS ITENS QUE NÃO ESTÃO DENTRO DO NIVEL PERMITIDO
            foreach (Hashtable r in itemsToRemove)
            {
                rewards.Remove(r);
            }

            // APLICANDO ALGORITMO DE CHANCE + SORTEIO
            int total = 0;

            foreach (Hashtable r in rewards)
            {
                total += r.GetElement<int>("chance");
            }

            // The same weighted draw runs over the remaining entries: chances 20 and 80 with sort
            // 30 give 10, then -50, choosing the second.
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
    /// Uses the store display name, prefixed by the amount unless the amount is 1: amount 2 gives
    /// "2 " plus the name.
    /// </summary>
    public string GetRewardInfo(MobUIStoreItem storeItem, int rewardAmmount)
    {

        string result = storeItem.DisplayName;

        if (rewardAmmount != 1)
            result = string.Format("{0} {1}", rewardAmmount, result);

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
