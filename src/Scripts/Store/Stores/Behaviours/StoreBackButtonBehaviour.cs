/*
 * Closes the store when this button is clicked or Escape is released. If a "LastSceneCamera" temp
 * entry exists, the store was opened over another scene: Back logs analytics, destroys the store's
 * root object and re-enables that scene's camera. Otherwise it loads MainMenu. When Popup is set,
 * Escape closes that popup instead of the store.
 */
using System;
using GALBENO;
using UnityEngine;
using MobUI.Manager.Data;
using MobUI.Manager;

public class StoreBackButtonBehaviour : MonoBehaviour 
{
	public GameObject Popup;

	public static StoreBackButtonBehaviour Instance;


	private void Back() 
	{		
		if (MobUILoadSaveManager.Singleton.ContainsTemp("LastSceneCamera"))
		{	
			MobUILoadSaveManager.Singleton.SetTempElement<bool>("AtStore",false);

			// A non-empty value is the event that StoreItemInfoBehaviour saved when the user
			// agreed to get more currency; it is logged once the store closes.
			if(!MobUILoadSaveManager.Singleton.GetElement<string>("PlayscapeOutaftertryBuy").Equals(string.Empty))
			{

				GALBENO.PlayscapePlugin.Singleton.Analytics(MobUILoadSaveManager.Singleton.GetElement<string>("PlayscapeOutaftertryBuy"));
			}

			// Logs CloseAtOnce unless an item click set PlayscapeAnalyticsBuyAnything in the temp
			// data.
			if(!MobUILoadSaveManager.Singleton.ContainsTemp("PlayscapeAnalyticsBuyAnything") || !MobUILoadSaveManager.Singleton.GetTempElement<bool>("PlayscapeAnalyticsBuyAnything"))
			{
				GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/CloseAtOnce/Coins{1}/Bucks{2}",MobUILoadSaveManager.Singleton.GetTempElement<int>("LastSceneID"),GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
			}

			// Climbs to the topmost transform so the whole store hierarchy is destroyed, not only
			// this button's parent.
			Transform pt = this.transform.parent;
			while (pt.parent!=null)
			{
				pt = pt.parent;
			}
			GameObject.Destroy(pt.gameObject);
			
			UICamera cam = MobUILoadSaveManager.Singleton.GetTempElement<UICamera>("LastSceneCamera");
			cam.enabled = true;
			cam.camera.enabled = true;
		}
		else 
		{
			Application.LoadLevel("MainMenu");
		}

		// Runs on both branches, so a later Back with no camera entry loads MainMenu.
		MobUILoadSaveManager.Singleton.RemoveTempKey("LastSceneCamera");		
	}

	void OnClick()
	{
		this.Back();
	}

	void Awake()
	{
		Instance = this;
	}
	
	private bool validator;

	void Start()
	{		
		this.validator = (Input.GetKeyDown(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading);
	}
	
	// Update is called once per frame
	void Update () 
	{		
		// validator latches an Escape press seen while nothing is Loading, so a release only acts
		// if its press was accepted. Both paths reset it: the popup branch does so directly, and
		// Back leaves the store.
		this.validator = this.validator || (Input.GetKeyDown(KeyCode.Escape) && !MobUIPopupManager.Singleton.Loading );
		
		if(this.validator && Input.GetKeyUp(KeyCode.Escape)&& !MobUIPopupManager.Singleton.Loading)
		{
			if(this.Popup == null)
			{
				Back();
			}
			else
			{
				Destroy(this.Popup.gameObject);
				Popup = null;							
				this.validator = false;
			}			
		}


	}
}
