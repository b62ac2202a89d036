/*
 * Runs the detail panel for the item selected in StoreControlBehaviour. SetData clears the panel,
 * and for a non-null item UpdateData picks the loading, offline, locked or online display from the
 * item's flags. OnClick acts on the same flags: it refreshes when offline, switches to section 2
 * when locked, toggles equip for owned items and starts a transaction when the item is available.
 * In any other case it shows a popup for the item's currency. Outcomes are logged as analytics
 * paths built from temp keys such as LastSceneID, plus the current coin and gold counts.
 */
using System;
using MobUI.Manager;
using MobUI.Manager.Data;
using UnityEngine;

public class StoreItemInfoBehaviour : MonoBehaviour
{
	private UILabel counterText;
	
	private GameObject priceGO;
	
	private UILabel titleLabel;
	
	private UIWidget splitter;
	
	private UILabel descriptionLabel;
	
	private UISprite coinSprite;
	
	private UILabel priceLabel;
	
	private GameObject buyButton;

	private GameObject facebookGO;

	private GameObject androidGO;

	private GameObject appleGO;

	private GameObject priceElement;

	private StoreControlBehaviour storeControl;

	private StoreItemBehaviour storeItemBehaviour;


	public StoreControlBehaviour StoreControl
	{
		get { return storeControl;}
		set { storeControl = value; }
	}
	
	public StoreItemBehaviour StoreItemBehaviour
	{
		get { return storeItemBehaviour;	}
		set	{ storeItemBehaviour = value; }
	}

	/// <summary>
	/// Reads through StoreItemBehaviour, so an item must be set first.
	/// </summary>
	public MobUIStoreItem StoreItem
	{
		get { return this.StoreItemBehaviour.StoreItem; }
	}
	
	/// <summary>
	/// Children are found by fixed path names; a renamed prefab child makes Find return null and
	/// this throw. Clear then hides every part until an item is set.
	/// </summary>
	private void Awake()
	{
		titleLabel = transform.Find("TitleLabel").GetComponent<UILabel>();
		
		splitter = transform.Find("Splitter").GetComponent<UIWidget>();
		
		descriptionLabel = transform.Find("DescriptionLabel").GetComponent<UILabel>();

		coinSprite = transform.Find("Price/CoinSprite").GetComponent<UISprite>();

		priceLabel = transform.Find("Price/PriceLabel").GetComponent<UILabel>();

		priceGO = transform.Find("Price").gameObject;

		buyButton = transform.Find("BuyButton").gameObject;

		facebookGO = transform.Find("FacebookButton").gameObject;
		
		androidGO = transform.Find("GoogleButton").gameObject;

		appleGO = transform.Find("AppleButton").gameObject;

		Clear();		
	}


	
	private void OnClick()
	{			

		// Stops StoreBackButtonBehaviour from logging CloseAtOnce, and drops any pending event
		// saved by an earlier not-enough-gold popup.
		MobUILoadSaveManager.Singleton.SetTempElement<bool>("PlayscapeAnalyticsBuyAnything",true);
		MobUILoadSaveManager.Singleton.SetTempElement<string>("PlayscapeOutaftertryBuy",string.Empty);	
				
		// When offline the button reads "refresh", so a click reloads every item's data.
		if( !this.StoreItemBehaviour.IsOnline)
		{		
			this.storeControl.UpdateData();
		}
		else if(this.storeItemBehaviour.IsLocked)
		{
			// Locked items switch to the section at fixed index 2.
			this.storeControl.LoadSection(2);
		}
		else if(this.StoreItem.HasItem)
		{
			if(this.StoreItem.IsEquipped)
			{
				MobUIStoreManager.Singleton.UnequipItem(this.StoreItem);
			}
			else
			{
				MobUIStoreManager.Singleton.EquipItem(this.StoreItem);
			}

			this.StoreControl.UpdateData();

			// Redraws this panel so the button label flips between equip and unequip.
			this.SetData(this.storeItemBehaviour);
		}
		else if(MobUIStoreManager.Singleton.IsAvaible(this.StoreItem))
		{	
			
			// The first callback runs on success; the second gets the failure message.
			MobUIStoreManager.Singleton.StartTransaction(this.StoreItem,delegate() 
			                                             {
				// The purchase is finished before the items and this panel are refreshed, so both
				// show the new state.
				MobUIStoreManager.Singleton.FinishTransaction(this.StoreItem);			
				this.StoreControl.UpdateData();
				this.SetData(this.storeItemBehaviour);
				if(this.StoreItem.Type.Equals("level_upgradable"))
				{
					storeControl.LevelStatusBar.SendMessage("PlayLevelUPAnimation",(float)0.3f,SendMessageOptions.DontRequireReceiver);
				}
				if(StoreItem.Currency=="iap")
				{
					GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Wallet/Deposit/{0}/Coins{1}/Bucks{2}",StoreItem.Ammount,GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
					// The last character of StoreID is logged as the pack; for example, an id
					// ending in 3 logs BucksPack3. The GetMoreBucks prefix comes from the temp key
					// set in the not-enough-gold popup.
					GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/{1}GetMoreBucks/Purchase1/BucksPack{2}/Coins{3}/Bucks{4}",MobUILoadSaveManager.Singleton.GetTempElement<int>("LastSceneID"),MobUILoadSaveManager.Singleton.GetTempElement<string>("playscapeGetMoreBucksFromMoney"),StoreItem.StoreID[StoreItem.StoreID.Length-1],GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
				}
				else
				{
					// itemName is Id plus Ammount for consumables, Id plus CurrentLevel for
					// upgradables, and Id alone otherwise; for example, Id "shield" with Ammount 5
					// gives "shield5".
					string itemName="";
					if(StoreItem.Type.Equals("consumable"))
					{
						itemName =string.Format("{0}{1}",StoreItem.Id,StoreItem.Ammount);
					}
					else if(StoreItem.Type.Equals("upgradable"))
					{
						itemName =string.Format("{0}{1}",StoreItem.Id,StoreItem.CurrentLevel);
					}
					else
					{
						itemName =StoreItem.Id;
					}
					// For playscapecoins purchases the logged coin count subtracts Price; for
					// example, 100 coins and a price of 30 log Coins70.
					GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/Item{1}/UnlockSuccessful/Coins{2}/Bucks{3}",MobUILoadSaveManager.Singleton.GetTempElement<string>("LastSceneID"),itemName,(StoreItem.Currency.Equals("playscapecoins"))?GALBENO.PlayscapePlugin.Singleton.CurrentCoins-StoreItem.Price:GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));				
				}
				
			}, delegate(string message) 
			                                             {
				if(StoreItem.Currency=="iap")
				{
					// A message that contains "response: -1005" logs Purchase3; any other IAP
					// failure logs Purchase2. Failures in other currencies log nothing.
					if(message.Contains("response: -1005"))
					{
						GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/{1}GetMoreBucks/Purchase3/BucksPack{2}/Coins{3}/Bucks{4}",MobUILoadSaveManager.Singleton.GetTempElement<int>("LastSceneID"),MobUILoadSaveManager.Singleton.GetTempElement<string>("playscapeGetMoreBucksFromMoney"),StoreItem.StoreID[StoreItem.StoreID.Length-1],GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
					}
					else
					{
						GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/{1}GetMoreBucks/Purchase2/BucksPack{2}/Coins{3}/Bucks{4}",MobUILoadSaveManager.Singleton.GetTempElement<int>("LastSceneID"),MobUILoadSaveManager.Singleton.GetTempElement<string>("playscapeGetMoreBucksFromMoney"),StoreItem.StoreID[StoreItem.StoreID.Length-1],GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
					}
				}
			});
		}
		else if(!MobUIPopupManager.Singleton.HasPopupActived)
		{
			// Reached only when the item is unavailable and no popup is open, so repeated clicks
			// do not stack popups.
			if(StoreItem.Currency=="gold")
			{
				// The cancel button logs NotEnoughBucks/Cancel and destroys the popup through the
				// button's parent. The confirm button saves the same path for
				// StoreBackButtonBehaviour to log on close, then opens the IAP section.
				MobUIPopupManager.Singleton.ShowAlertPopup(StringExtensions.Localize("popup.store.nocoins.title"),StringExtensions.Localize("popup.store.nocoins.android.message"),StringExtensions.Localize("popup.store.nocoins.no"),delegate(GameObject go) 
				                                           
				{
					string itemName="";
					if(StoreItem.Type.Equals("consumable"))
					{
						itemName =string.Format("{0}{1}",StoreItem.Id,StoreItem.Ammount);
					}
					else if(StoreItem.Type.Equals("upgradable"))
					{
						itemName =string.Format("{0}{1}",StoreItem.Id,StoreItem.CurrentLevel);
					}
					else
					{
						itemName =StoreItem.Id;
					}
					GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/NotEnoughBucks/Cancel/Item{1}/Coins{2}/Bucks{3}",MobUILoadSaveManager.Singleton.GetTempElement<int>("LastSceneID"),itemName,GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
					Destroy(go.transform.parent.gameObject);
				}
				                                           
				                                           ,StringExtensions.Localize("popup.store.nocoins.yes"),delegate(GameObject go) 
				                                           
				{
					string itemName="";
					if(StoreItem.Type.Equals("consumable"))
					{
						itemName =string.Format("{0}{1}",StoreItem.Id,StoreItem.Ammount);
					}
					else if(StoreItem.Type.Equals("upgradable"))
					{
						itemName =string.Format("{0}{1}",StoreItem.Id,StoreItem.CurrentLevel);
					}
					else
					{
						itemName =StoreItem.Id;
					}
					MobUILoadSaveManager.Singleton.SetElement<string>("PlayscapeOutaftertryBuy",string.Format("Price1/Store/Src{0}/NotEnoughBucks/Cancel/Item{1}/Coins{2}/Bucks{3}",MobUILoadSaveManager.Singleton.GetTempElement<int>("LastSceneID"),itemName,GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
					// Only the {1} argument appears in the format; for example, itemName "shield5"
					// stores "NotEnoughBucks/Itemshield5/". The IAP analytics paths above read
					// this value back.
					MobUILoadSaveManager.Singleton.SetTempElement<string>("playscapeGetMoreBucksFromMoney",string.Format("NotEnoughBucks/Item{1}/",MobUILoadSaveManager.Singleton.GetTempElement<int>("LastSceneID"),itemName));
					
					StoreControl.LoadSection(storeControl.IAPIndex);	                                           						
				}
				                                           ,null);
			}
			else if(StoreItem.Currency=="bucks")
			{
				
				// The cancel button does nothing; the confirm button opens the IAP section.
				MobUIPopupManager.Singleton.ShowAlertPopup(StringExtensions.Localize("popup.store.nobucks.title"),StringExtensions.Localize("popup.store.nobucks.android.message"),StringExtensions.Localize("popup.store.nobucks.no"),delegate(GameObject go) 
				                                           
				{}
				                                           
				                                           ,StringExtensions.Localize("popup.store.nobucks.yes"),delegate(GameObject go) 
				                                           
				{
					StoreControl.LoadSection(storeControl.IAPIndex);
				}
				                                           ,null);
			}
			else if(StoreItem.Currency=="playscapecoins")
			{
				// One OK button that logs NotEnoughCoins/Cancel; the second button's text and
				// callback are null.
				MobUIPopupManager.Singleton.ShowAlertPopup(StringExtensions.Localize("popup.store.noplayscapecoins.title"),StringExtensions.Localize("popup.store.noplayscapecoins.message"),StringExtensions.Localize("popup.store.noplayscapecoins.ok"),delegate(GameObject go) 
				                                           
				{
					string itemName="";
					if(StoreItem.Type.Equals("consumable"))
					{
						itemName =string.Format("{0}{1}",StoreItem.Id,StoreItem.Ammount);
					}
					else if(StoreItem.Type.Equals("upgradable"))
					{
						itemName =string.Format("{0}{1}",StoreItem.Id,StoreItem.CurrentLevel);
					}
					else
					{
						itemName =StoreItem.Id;
					}
					GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/NotEnoughCoins/Cancel/Item{1}/Coins{2}/Bucks{3}",MobUILoadSaveManager.Singleton.GetTempElement<int>("LastSceneID"),itemName,GALBENO.PlayscapePlugin.Singleton.CurrentCoins,MobUILoadSaveManager.Singleton.GetGold()));
				                                           }
				                                           
				                                           ,
				                                           null,
				                                           null,
				                                           null);
			}
		}
	}
	
	
	/// <summary>
	/// Always clears first so nothing from the previous item stays visible; a null item leaves the
	/// panel blank.
	/// </summary>
	public void SetData(StoreItemBehaviour item)
	{
		this.Clear();
		this.storeItemBehaviour = item;
		if (this.storeItemBehaviour!=null)
		{
			this.UpdateData();
		}		
	}

	/// <summary>
	/// Hides the coin and price children but not priceGO itself; DisplayCurrency later switches the
	/// whole price group on or off.
	/// </summary>
	public void Clear()
	{
		titleLabel.text = string.Empty;

		descriptionLabel.text = string.Empty;

		priceLabel.text = string.Empty;
		
		titleLabel.gameObject.SetActiveRecursively(false);
		
		splitter.gameObject.SetActiveRecursively(false);
		
		descriptionLabel.gameObject.SetActiveRecursively(false);
		
		coinSprite.gameObject.SetActiveRecursively(false);
		
		priceLabel.gameObject.SetActiveRecursively(false);
		
		buyButton.gameObject.SetActiveRecursively(false);

		facebookGO.SetActiveRecursively(false);
		
		androidGO.SetActiveRecursively(false);

		appleGO.SetActiveRecursively(false);
	}

	/// <summary>
	/// Loading takes precedence over the online state. Title, splitter and description are shown
	/// whichever branch ran. Needs a non-null item.
	/// </summary>
	public void UpdateData()
	{	
		if(this.storeItemBehaviour.IsLoading)
		{
			this.DisplayLoading();
		}
		else if(this.storeItemBehaviour.IsOnline)
		{
			if(!this.StoreItemBehaviour.IsLocked)
			{
				this.DisplayOnline();
			}
			else
			{
				this.DisplayLocked();
			}
		}
		else
		{
			this.DisplayOffline();
		}
		
		this.titleLabel.gameObject.SetActiveRecursively(true);
		
		this.splitter.gameObject.SetActiveRecursively(true);
		
		this.descriptionLabel.gameObject.SetActiveRecursively(true);
	}

	public void DisplayOnline()
	{
		// A null StoreItem leaves the texts empty that Clear set.
		if (this.StoreItem!=null)
		{
			this.titleLabel.text = this.StoreItem.DisplayName;
			
			this.descriptionLabel.text = this.StoreItem.DisplayDescription;				

			this.DisplayCurrency();
			
			this.DisplayActionButton();			
		}
	}

	public void DisplayLocked()
	{
		
		this.titleLabel.text = StringExtensions.Localize("store.level.item.level.title");
		
		// RequiredLevel fills the {0} placeholder of the localized description.
		this.descriptionLabel.text = string.Format(StringExtensions.Localize("store.level.item.level.description"),this.StoreItem.RequiredLevel);
		
		UILabel textLbl = this.buyButton.transform.Find("Label").GetComponent<UILabel>();
		
		textLbl.text = StringExtensions.Localize("store.level.item.level.button");
		
		buyButton.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Shares the refresh button with DisplayLoading; only the title text differs.
	/// </summary>
	public void DisplayOffline()
	{		
		coinSprite.enabled = false;
		
		priceLabel.text = string.Empty;
		
		descriptionLabel.text = string.Empty;
		
		titleLabel.text = StringExtensions.Localize("offline");
		
		buyButton.transform.Find("Label").GetComponent<UILabel>().text = StringExtensions.Localize("refresh");
		
		buyButton.gameObject.SetActiveRecursively(true);
	}
	
	public void DisplayLoading()
	{	
		coinSprite.enabled = false;
		
		priceLabel.text = string.Empty;
		
		descriptionLabel.text = string.Empty;

		titleLabel.text = StringExtensions.Localize("loading");

		buyButton.transform.Find("Label").GetComponent<UILabel>().text = StringExtensions.Localize("refresh");

		buyButton.gameObject.SetActiveRecursively(true);

	}

	public void DisplayCurrency()
	{			
		// Owned items, and the facebook, reviewgoogleplay and reviewapple currencies, show no
		// price.
		if(this.StoreItem.HasItem || 
		   this.StoreItem.Currency.Equals("facebook") || 
		   this.StoreItem.Currency.Equals("reviewgoogleplay") || 
		   this.StoreItem.Currency.Equals("reviewapple"))
		{
			this.priceGO.gameObject.SetActiveRecursively(false);
			
		}
		else
		{
			// The coin icon appears only when the item has an ImagePricePath.
			coinSprite.enabled = this.StoreItem.ImagePricePath != null;
			coinSprite.spriteName = storeItemBehaviour.CoinSprite;
			
			priceLabel.text = this.StoreItem.DisplayPrice;
			
			this.priceGO.gameObject.SetActiveRecursively(true);
		}
	}
	
	public void DisplayActionButton()
	{		
		if(this.StoreItem.HasItem)
		{				
			// Owned upgradable, mission and durable items get no button; other owned types toggle
			// between equip and unequip.
			if(this.StoreItem.Type.Equals("upgradable") ||
			   this.StoreItem.Type.Equals("mission") || 
			   this.StoreItem.Type.Equals("durable"))
			{				
				buyButton.gameObject.SetActiveRecursively(false);
			}
			else
			{				
				UILabel textLbl = this.buyButton.transform.Find("Label").GetComponent<UILabel>();

				if(this.StoreItem.IsEquipped)
				{
					textLbl.text = StringExtensions.Localize("unequip");										
				}
				else
				{
					textLbl.text = StringExtensions.Localize("equip");					
				}

				buyButton.gameObject.SetActiveRecursively(true);
			}
		}		
		else if(this.StoreItem.Currency.Equals("facebook"))
		{		
			facebookGO.SetActiveRecursively(true);
		}
		else if(this.StoreItem.Currency.Equals("reviewgoogleplay"))
		{
			androidGO.SetActiveRecursively(true);
		}
		else if(this.StoreItem.Currency.Equals("reviewapple"))
		{	
			appleGO.SetActiveRecursively(true);
		}
		else
		{
			UILabel textLbl = this.buyButton.transform.Find("Label").GetComponent<UILabel>();
			textLbl.text = StringExtensions.Localize("buy");
			buyButton.gameObject.SetActiveRecursively(true);
		}
	}
}
