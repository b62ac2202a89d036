/*
 * Each click reads the saved bucks count and stores it increased by 1000.
 */
using MobUI.Manager;
using UnityEngine;

public class FreeBucksButtonBehaviour : MonoBehaviour
{

    public FreeBucksButtonBehaviour()
    { }

    private void OnClick()
    {
		int bucks = MobUILoadSaveManager.Singleton.GetBucks();

		MobUILoadSaveManager.Singleton.SetBucks(bucks + 1000);
    }

}
