using MobUI.Manager;
using UnityEngine;

public class FreeBucksButtonBehaviour : MonoBehaviour
{

    public FreeBucksButtonBehaviour()
    { }

    private void OnClick()
    {
		int att = MobUILoadSaveManager.Singleton.GetBucks();

		MobUILoadSaveManager.Singleton.SetBucks(att + 1000);
    }

}
