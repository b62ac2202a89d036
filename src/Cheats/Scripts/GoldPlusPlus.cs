using MobUI.Manager;

public class GoldPlusPlus : UnityEngine.MonoBehaviour
{

    public GoldPlusPlus() { }

    private void OnClick()
    {
        int att = MobUILoadSaveManager.Singleton.GetGold();

        MobUILoadSaveManager.Singleton.SetGold(att + 5000);
    }

}
