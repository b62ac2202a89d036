using MobUI.Manager;

public class CoinPluplus : UnityEngine.MonoBehaviour
{

    public CoinPluplus() { }

    private void OnClick()
    {
        MobUILoadSaveManager.Singleton.SetGold(MobUILoadSaveManager.Singleton.GetGold() + 5000);
    }

}
