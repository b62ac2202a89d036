/*
 * Each click adds 5000 to the saved gold count.
 */
using MobUI.Manager;

public class CoinPlusplus : UnityEngine.MonoBehaviour
{

    public CoinPlusplus() { }

    private void OnClick()
    {
        MobUILoadSaveManager.Singleton.SetGold(MobUILoadSaveManager.Singleton.GetGold() + 5000);
    }

}
