/*
 * Store logic built over the item definitions in the item constants. GetItemLocalData turns a
 * definition into a MobUIStoreItem with localized text and a price. CheckAvaibleItem and IsAvaible
 * decide listing and affordability, and StartTransaction charges the item's currency and reports
 * back through callbacks. FinishTransaction then grants the item into saved data according to its
 * type, and equip and unequip apply only to equippable items.
 */
using System.Collections;
using MobUI.Manager.Data;
using System;
using UnityEngine;
using System.Globalization;

namespace MobUI.Manager {
	public class MobUIStoreManager
	{
		private static MobUIStoreManager singleton;
		
		public MobUIStoreManager ()
		{
		}
		
		public static MobUIStoreManager Singleton {
			get {
				if (singleton == null) {
					singleton = new MobUIStoreManager();
				}
				return singleton;
			}
		}
		
		~MobUIStoreManager() {
			
		}
		
		public bool CheckAvaibleItem(string id) {
			MobUIStoreItem item = this.GetItemLocalData(id);
			bool contraintCurrency = true;
			// Items paid with reviewapple are never listed; any other currency passes, subject to
			// the period check.
			if (item.Currency.Equals("reviewapple")) {
				contraintCurrency = false;
			}
			
			bool contraintPeriod = this.CheckItemPeriod(item);
			
			return contraintCurrency && contraintPeriod;
		}
		
		public void GetItem(string id, Action<MobUIStoreItem> success, Action<MobUIStoreItem, string> fail) {
			MobUIStoreItem item = this.GetItemLocalData(id);
			Hashtable hash = MobUIConstantsManager.Singleton.GetElement<Hashtable>("item", id);
			
			// IAP items get their store details filled in by the purchase layer before success
			// runs. For every other currency, success runs synchronously.
			if (item.Currency.Equals("iap")) {
				BHIAP.Singleton.SetItemInfo(item, () => {
					success(item);					
				}, (string message) => {
					fail(item, message);
				});
			}
			
			else {				
				success(item);
				
			}		
			
			
		}
		
		public bool IsAvaible(MobUIStoreItem item) {
			bool avaible = false;
			
			// Only gold, bucks and plugin coins are checked against a balance. The other listed
			// currencies are always affordable, and an unknown currency reads as unavailable.
			switch (item.Currency) {				
				case "gold":
					avaible = MobUILoadSaveManager.Singleton.GetGold() >= item.Price;
					break;
				
				case "bucks":
					avaible = MobUILoadSaveManager.Singleton.GetBucks() >= item.Price;
					break;
					
				case "iap":
					avaible = true;
					break;
				
				case "facebook":
					avaible = true;
					break;
				
				case "freeoffers":
					avaible = true;
					break;
					
				case "reviewgoogleplay":
					avaible = true;
					break;
					
				case "reviewapple":
					avaible = true;
					break;
					
				case "playscapecoins":
					avaible = GALBENO.PlayscapePlugin.Singleton.CurrentCoins >= item.Price;
					break;
			}
			
			return avaible;
		}
		
		public void StartTransaction(MobUIStoreItem item, System.Action success, System.Action<string> fail) {
			// No balance check is made here, so callers are expected to check IsAvaible first. For
			// a currency with no case here, such as freeoffers, neither callback runs.
			switch (item.Currency) {				
				case "gold":
					MobUILoadSaveManager.Singleton.SetGold((int)(MobUILoadSaveManager.Singleton.GetGold() - item.Price));
				
					// Logs the charge to analytics with the price and the current balances.
					GALBENO.PlayscapePlugin.Singleton.Analytics(string.Format("Wallet/Charge/{0}/Coins{1}/Bucks{2}", item.Price, GALBENO.PlayscapePlugin.Singleton.CurrentCoins, MobUILoadSaveManager.Singleton.GetGold()));
					success();
					break;
				
				case "bucks":
					MobUILoadSaveManager.Singleton.SetBucks((int)(MobUILoadSaveManager.Singleton.GetBucks() - item.Price));
					success();
					break;
					
				case "iap":
					// The purchase layer reports back through the same callbacks.
					BHIAP.Singleton.BuyItem(item, success, fail);
					break;
				
				case "facebook":
					// Liking and reviewing report success right away, with no confirmation that
					// the action was taken.
					BHUtil.Singleton.LikeFacebook();
					success();
					break;
					
				case "reviewgoogleplay":
					MobUIRateManager.Rate();
					success();
					break;
					
				case "reviewapple":
					MobUIRateManager.Rate();
					success();
					break;
					
				case "playscapecoins":
					// Charged with the item id and the price as an int; a plugin failure is
					// reported with a fixed message.
					GALBENO.PlayscapePlugin.Singleton.ChargePlayscapeCoins(item.Id, (int)item.Price, () => {
						success();
					}, () => {
						fail("playscape coin error");
					});
					break;
				
			}
		}
		
		public void FinishTransaction(MobUIStoreItem item) {
			int ammount = 0;
			
			// Grants the item according to its type; an unknown type changes nothing.
			switch (item.Type) {
				case "equippable":
					MobUILoadSaveManager.Singleton.SetElement<bool>(item.PersistID, true);
					this.EquipItem(item);
					break;
				
				case "durable":
					MobUILoadSaveManager.Singleton.SetElement<bool>(item.PersistID, true);
					
					// A durable item with subtype unlock_world also unlocks a world, passing World
					// - 1.
					if (item.Subtype != null && item.Subtype.Equals("unlock_world")) {					
						MobUILoadSaveManager.Singleton.UnlockWorld(item.World - 1, false);						
					}				
					break;
				
				case "consumable":
					// Adds Ammount to the saved count, so 3 owned plus 5 gives 8.
					ammount = MobUILoadSaveManager.Singleton.GetElement<int>(item.PersistID);				
					ammount += item.Ammount;				
					MobUILoadSaveManager.Singleton.SetElement<int>(item.PersistID, ammount);
					break;
					
				case "upgradable":
					int level = MobUILoadSaveManager.Singleton.GetElement<int>(item.PersistID);
					level ++;
					// Capped at MaxLevel: with a saved level of 3 and MaxLevel 3, the level stays
					// 3.
					level = Mathf.Min(level, item.MaxLevel);
					MobUILoadSaveManager.Singleton.SetElement<int>(item.PersistID, level);
					break;
					
				case "level_upgradable":
					MobUILoadSaveManager.Singleton.AddRPGLevel();
					break;
					
				case "mission":
					// Mission items use their Id as a 1-based index into the current missions, and
					// the change is marked and saved at once.
					int index = int.Parse(item.Id, CultureInfo.InvariantCulture);
					BH02.Mission.MissionSystem.Singleton.CurrentMissions[index - 1].IsComplete = true;
					BH02.Mission.MissionSystem.Singleton.Changed = true;
					BH02.Mission.MissionSystem.Singleton.SaveStatus();	
					break;
			}
		}
		
		/// <summary>
		/// Records the equipped item's id under its PersistEquipped key; other item types are
		/// ignored.
		/// </summary>
		public void EquipItem(MobUIStoreItem item) {
			switch (item.Type) {
				case "equippable":
					MobUILoadSaveManager.Singleton.SetElement<string>(item.PersistEquipped, item.Id);
					break;								
			}
		}
		
		public void UnequipItem(MobUIStoreItem item) {
			switch (item.Type) {
				case "equippable":					
					// An empty string marks the slot as having nothing equipped.
					MobUILoadSaveManager.Singleton.SetElement<string>(item.PersistEquipped, string.Empty);
					break;								
			}
		}
		
		public MobUIStoreItem GetItemLocalData(string id) {
			// Required keys are id, group, type, currency, image.0, plus name, description and
			// price according to type. Optional keys leave the item's defaults in place when they
			// are absent.
			Hashtable hash = MobUIConstantsManager.Singleton.GetElement<Hashtable>("item", id);
			MobUIStoreItem item = new MobUIStoreItem();
			
			item.IndexID = id;
			
			item.Id = hash.GetElement<string>("id");
			item.Group = hash.GetElement<string>("group");
			
			if (hash.ContainsElement("store_id")) {
				item.StoreID = hash.GetElement<string>("store_id");
			}
						
			item.Type = hash.GetElement<string>("type");
			
			if (hash.ContainsKey("subtype")) {
				item.Subtype = hash.GetElement<string>("subtype");
			}
			
			if (hash.ContainsKey("world")) {
				item.World = hash.GetElement<int>("world");
			}
			
			item.Currency = hash.GetElement<string>("currency");
			
			if (hash.ContainsKey("ammount")) {
				item.Ammount = hash.GetElement<int>("ammount");
			}
			
			if (hash.ContainsKey("resourceAsset")) {
				item.ResourceAsset = hash.GetElement<bool>("resourceAsset");
			}
			
			if (hash.ContainsKey("hide_ammount")) {
				item.HideAmmount = hash.GetElement<bool>("hide_ammount");
			}
			
			if (hash.ContainsKey("maxLevel")) {
				item.MaxLevel = hash.GetElement<int>("maxLevel");
			}
			
			// RequiredLevel is -1 when the definition has no level key, and scale defaults to 1.
			item.RequiredLevel = -1;
			if (hash.ContainsKey("level")) {
				item.RequiredLevel =  hash.GetElement<int>("level");
			}
			
			item.ImageScale = 1f;
			if (hash.ContainsKey("scale")) {
				item.ImageScale =  hash.GetElement<float>("scale");
			}
						
			item.ImagePath = hash.GetElement<string>("image.0");
			
			if (hash.ContainsKey("period")) {
				item.Period = new MobUIStoreItemPeriod(hash["period"].ToString());
			}
			
			// IAP items get no currency icon path.
			item.ImagePricePath = string.Format("Currency/{0}", item.Currency);
			if (item.Currency == "iap") {
				item.ImagePricePath = null;
			}
			
			if (item.Type.Equals("upgradable")) {
				// MaxLevel is read above, so this line must come after it. The index is clamped to
				// the last entry: with MaxLevel 3 and CurrentLevel 3 it is 2, so a maxed item
				// keeps showing its final name, image and price.
				int index = Mathf.Min(item.MaxLevel - 1, item.CurrentLevel);
				item.Name = hash.GetElement<string>(string.Format("name.{0}", index));
				item.Description = hash.GetElement<string>(string.Format("description.{0}", index));
				item.ImagePath = hash.GetElement<string>(string.Format("image.{0}", index));
				item.Price = hash.GetElement<int>(string.Format("price.{0}", index));
				
			} 
			else if (item.Type.Equals("level_upgradable")) {
				item.Name = hash.GetElement<string>("name");
				item.Description = hash.GetElement<string>("description");
				// Price rises with the RPG level: price.0 of 100 and price_inc of 20 at level 3
				// gives 160.
				item.Price = hash.GetElement<int>("price.0") + (hash.GetElement<int>("price_inc") * MobUILoadSaveManager.Singleton.GetRPGLevel());
			}
			else {
				item.Name = hash.GetElement<string>("name");
				item.Description = hash.GetElement<string>("description");
				item.Price = hash.GetElement<int>("price.0");
			}
			
			item.DisplayName = item.Name.Localize();
			item.DisplayDescription = item.Description.Localize();
			item.DisplayPrice = item.Price.ToString();
			
			// Mission items take their text and image from the mission at the 1-based id and scale
			// the price by its stars, for example 50 × 3 = 150. DisplayPrice is recomputed because
			// it was set before the multiplication.
			if (item.Type.Equals("mission")) {					
				int missionIndex = hash.GetElement<int>("id");
				var mission = BH02.Mission.MissionSystem.Singleton.CurrentMissions[missionIndex - 1];
				item.DisplayDescription = mission.Description;				
				item.ImagePath = mission.TexturePath;
				item.Price = item.Price * mission.Stars;
				item.DisplayPrice = item.Price.ToString();
			}
			
			return item;
					
		}
		
		/// <summary>
		/// Items with no period always pass. Items whose period is inactive stay listed only if
		/// they are already owned.
		/// </summary>
		private bool CheckItemPeriod(MobUIStoreItem item) {
			if (item.Period != null) {
				if (item.Period.Actived) {
					return true;
				} else {
					return item.HasItem;
				}
			}
			return true;
		}
		
	}
}
