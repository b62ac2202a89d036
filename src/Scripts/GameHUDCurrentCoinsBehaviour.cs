/*
 * Shows the temp value currentCoins on this label, or 0 when it is not set.
 */
using UnityEngine;
using MobUI.Manager;

public class GameHUDCurrentCoinsBehaviour : MonoBehaviour
{
		UILabel coinsLabel;
	
		void Awake ()
		{
				this.coinsLabel = GetComponent<UILabel> ();
				// Filling the label once in Awake means it shows the right value before the first
				// Update.
				Update ();
		}
	
		void Update ()
		{
				int currCoins = 0;
				if (MobUILoadSaveManager.Singleton.ContainsTemp ("currentCoins"))
						currCoins = MobUILoadSaveManager.Singleton.GetTempElement<int> ("currentCoins");
            
				this.coinsLabel.text = currCoins.ToString ();
		}
}
