/*
 * On click, saves the current scene's name, index and UI camera and the requested Section in temp
 * storage, then loads the Store scene additively. It then resets the purchase-tracking keys and
 * logs an entry event with the scene index, coins and gold.
 */
using UnityEngine;
using MobUI.Manager;

public class StoreButtonBehaviour : MonoBehaviour {

	public UICamera CameraUI = null;

	/// <summary>
	/// PopupBehaviour also sets this from the temp AtStore flag when Escape is released.
	/// </summary>
	public bool AtStore = false;

	public string Section = "0";

	void OnClick()
	{
		AtStore = true;
		MobUILoadSaveManager.Singleton.SetTempElement<bool>("AtStore",true);
		MobUILoadSaveManager.Singleton.SetTempElement<string>("LastScene",Application.loadedLevelName);
		MobUILoadSaveManager.Singleton.SetTempElement<int>("LastSceneID",Application.loadedLevel);
		MobUILoadSaveManager.Singleton.SetTempElement<UICamera>("LastSceneCamera",CameraUI);
		MobUILoadSaveManager.Singleton.SetTempElement<string>("StoreLoadSection",Section);
		Application.LoadLevelAdditive("Store");
		MobUILoadSaveManager.Singleton.SetTempElement<bool>("PlayscapeAnalyticsBuyAnything",false);
		MobUILoadSaveManager.Singleton.SetTempElement<string>("PlayscapeOutaftertryBuy",string.Empty);
		MobUILoadSaveManager.Singleton.SetTempElement<string>("playscapeGetMoreBucksFromMoney",string.Empty);
		GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/Enter/Coins{1}/Bucks{2}",Application.loadedLevel,GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
	}
	
}
