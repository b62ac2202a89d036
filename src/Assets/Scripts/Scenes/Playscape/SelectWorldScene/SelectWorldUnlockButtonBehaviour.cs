/*
 * Buys a locked world. When Enabled, it fetches the store item for the world and starts a
 * transaction. On success it logs analytics, finishes the transaction, unlocks WorldIndex and
 * calls World.ResetFocus so the card and bar refresh. On failure it logs analytics with a reason
 * code. Enabled, WorldIndex and World are assigned by the focused world element.
 */
using UnityEngine;
using MobUI.Manager;
using MobUI;
using GALBENO;

public class SelectWorldUnlockButtonBehaviour : MonoBehaviour 
{	
	public int WorldIndex;
	public SelectWorldWorldElementBehaviour World;
	public bool Enabled;

	void OnClick() 
	{
		Debug.Log(string.Format("SelectWorldUnlockButtonBehaviour"));
		if(Enabled)
		{
			Debug.Log(string.Format("SelectWorldUnlockButtonBehaviour OnClick Enabled"));
			// Store item ids are one-based: WorldIndex 2 looks up "world.3".
			MobUIStoreManager.Singleton.GetItem(string.Format("world.{0}",this.WorldIndex+1), (item) =>
	        {
				Debug.Log(string.Format("SelectWorldUnlockButtonBehaviour OnClick Enabled GetItem Success"));
	            MobUIStoreManager.Singleton.StartTransaction(item, () =>
	            {	
					PlayscapePlugin.Singleton.Analytics( string.Format("Price1/Store/Src1/Purchase{0}/UnlockThisWorld/Coins{1}/Bucks{2}", 1, PlayscapePlugin.Singleton.CurrentCoins, MobUILoadSaveManager.Singleton.GetGold() ) );
	                MobUIStoreManager.Singleton.FinishTransaction(item);
	                MobUILoadSaveManager.Singleton.UnlockWorld(this.WorldIndex, false);
					this.World.ResetFocus();
	            }, (string message) =>
	            {
					// The reason is 2 by default, 3 or 4 when the message holds the matching
					// response text. If both texts appear, the later check wins and gives 4.
					int reason = 2;
					if (message.Contains("response: -1005"))
						reason = 3;
					
					if (message.Contains("response: 7"))
						reason = 4;
					
					
					PlayscapePlugin.Singleton.Analytics( string.Format("Price1/Store/Src1/Purchase{0}/UnlockThisWorld/Coins{1}/Bucks{2}", reason, PlayscapePlugin.Singleton.CurrentCoins, MobUILoadSaveManager.Singleton.GetGold() ) );

	            });
	        },
	        (item, id) => 
			{
				// A failed item lookup only logs, so nothing changes.
				Debug.Log(string.Format("SelectWorldUnlockButtonBehaviour OnClick Enabled GetItem Fail"));
				
			});
		}
	}
}
