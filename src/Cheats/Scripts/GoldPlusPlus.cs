/*
 * Each click reads the saved gold and stores it increased by 5000.
 */
using MobUI.Manager;

public class GoldPlusPlus : UnityEngine.MonoBehaviour
{

    public GoldPlusPlus() { }

    private void OnClick()
    {
        int gold = MobUILoadSaveManager.Singleton.GetGold();

        MobUILoadSaveManager.Singleton.SetGold(gold + 5000);
    }

}
