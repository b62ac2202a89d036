/*
 * Describes one store entry and works out its ownership state from saved player data. Plain
 * properties carry the catalogue values. PersistID builds this item's storage key from group and
 * id, and IsEquipped, CurrentAmmount, HasItem and CurrentLevel read that key through
 * MobUILoadSaveManager. The type string decides what the saved value means: a bool for equippable
 * and durable items, an int count for consumables and an int level for upgradables, while mission
 * items query MissionSystem instead. Several getters write a default value when the key is
 * missing, so just reading them creates saved entries.
 */
using System;
using System.Globalization;
using MobUI.Manager;
using BH02.Mission;
namespace MobUI.Manager.Data
{
	public class MobUIStoreItem 
	{
		
		private string id;
		
		private string indexID;

		private string group;
		
		private string storeID;
		
		private string name;

		private string description;
		
		private string currency;
		
		private string type;
		
		private string subtype;
		
		private int world;
		
		private int requiredLevel;
		
		private bool hideAmmount;
		
		private bool resourceAsset;
		
		private float price;
		
		private int ammount;
		
		private int maxLevel;
		
		private string displayName;

		private string displayDescription;
		
		private string displayPrice;
		
		private string imagePricePath;
		
		private string imagePath;
		
		private float imageScale;
	
		private MobUIStoreItemPeriod period;
	
		private MobUIStoreItemSale sale;
	
		public string Id
		{
			get{return id;}
			set{id=value;}
		}
		
		public string Group
		{
			get{return group;}
			set{group=value;}
		}

		public string StoreID
		{
			get{return storeID;}
			set{storeID=value;}
		}
		
		public string IndexID
		{
			get{return indexID;}
			set{indexID=value;}
		}
		
		/// <summary>
		/// This is the storage key for the item: the id alone when the group is empty, otherwise
		/// group and id joined by a dot, e.g. group "hats" and id "cap" give "hats.cap".
		/// </summary>
		public string PersistID
		{
		 	get
			{
			 	string persistID = id;
				if(!Group.Equals(string.Empty)){
					persistID = string.Format("{0}.{1}",group,id);
				}
				return persistID;
			}
		}

		/// <summary>
		/// There is one key per group, e.g. "hats.equipped", and IsEquipped compares its saved
		/// value with Id, so all items in a group share this key.
		/// </summary>
		public string PersistEquipped
		{
		 	get
			{
				return string.Format("{0}.equipped",group);
			}
		}

		public bool IsEquipped
		{
		 	get
			{
				// Only equippable items can report equipped, and the saved string must match Id
				// exactly.
				if(type.Equals("equippable") && MobUILoadSaveManager.Singleton.Contains(PersistEquipped)){
					return MobUILoadSaveManager.Singleton.GetElement<string>(PersistEquipped).Equals(Id);
				}
				return false;
			}
		}
		
		public string Name 
		{
			get{return name;}
			set{name=value;}
		}
		
		public string Description 
		{
			get{return description;}
			set{description=value;}
		}
		
		public string Currency 
		{
			get{return currency;}
			set{currency=value;}
		}
		
		public string Type 
		{
			get{return type;}
			set{type=value;}
		}
		
		public string Subtype 
		{
			get{return subtype;}
			set{subtype=value;}
		}

		public int World 
		{
			get{return world;}
			set{world=value;}
		}

		public int RequiredLevel 
		{
			get{return requiredLevel;}
			set{requiredLevel=value;}
		}

		public bool HideAmmount 
		{
			get{return hideAmmount;}
			set{hideAmmount = value;}
		}

		public bool ResourceAsset 
		{
			get{return resourceAsset;}
			set{resourceAsset = value;}
		}
		
		/// <summary>
		/// Consumables return their saved count, which is created as 0 on first read; every other
		/// type returns -1, which DisplayAmmount then shows as "-1".
		/// </summary>
		public float CurrentAmmount 
		{
			get{
				if(type.Equals("consumable")){
					if(!MobUILoadSaveManager.Singleton.Contains(PersistID)){
						MobUILoadSaveManager.Singleton.SetElement<int>(PersistID,0);
					}
				
					return MobUILoadSaveManager.Singleton.GetElement<int>(PersistID);
				}
				return -1;
			}
		}
		
		public int MaxLevel 
		{
			get{return maxLevel;}
			set{maxLevel=value;}
		}
		
		public string DisplayName 
		{
			get{return displayName;}
			set{displayName=value;}
		}
		
		public string DisplayAmmount 
		{
			get{return CurrentAmmount.ToString();}
		}

		public string ImagePath 
		{
			get{return imagePath;}
			set{imagePath=value;}
		}
		
		public float ImageScale 
		{
			get{return imageScale;}
			set{imageScale=value;}
		}
	
		public float Price 
		{
			get{return price;}
			set{price=value;}
		}
		
		public int Ammount 
		{
			get{return ammount;}
			set{ammount=value;}
		}
	
		public string DisplayPrice 
		{
			get{return displayPrice;}
			set{displayPrice=value;}
		}
		
		public string DisplayDescription 
		{
			get{return displayDescription;}
			set{displayDescription=value;}
		}
		
		public string ImagePricePath 
		{
			get{return imagePricePath;}
			set{imagePricePath=value;}
		}
		
		/// <summary>
		/// The ownership test depends on type, and unknown types count as not owned.
		/// </summary>
		public bool HasItem 
		{
			get{
					switch(type){
						case "equippable":
							if(!MobUILoadSaveManager.Singleton.Contains(PersistID)){
								MobUILoadSaveManager.Singleton.SetElement<bool>(PersistID,false);
							}
							return MobUILoadSaveManager.Singleton.GetElement<bool>(PersistID);
						case "durable":
							if(!MobUILoadSaveManager.Singleton.Contains(PersistID)){
								MobUILoadSaveManager.Singleton.SetElement<bool>(PersistID,false);
							}
							return MobUILoadSaveManager.Singleton.GetElement<bool>(PersistID);
						case "consumable":
							if(!MobUILoadSaveManager.Singleton.Contains(PersistID)){
								MobUILoadSaveManager.Singleton.SetElement<int>(PersistID,0);
							}
							// Always False
							return false;
						// An upgradable counts as owned only once its saved level equals maxLevel,
						// e.g. level 2 with a maxLevel of 3 gives false.
						case "upgradable":
							if(!MobUILoadSaveManager.Singleton.Contains(PersistID)){
								MobUILoadSaveManager.Singleton.SetElement<int>(PersistID,0);
							}
							int currentLevel = MobUILoadSaveManager.Singleton.GetElement<int>(PersistID);
							return currentLevel == maxLevel;
						// Mission items read Id as a 1-based position in CurrentMissions, so Id
						// "1" checks the first mission; int.Parse throws if Id is not numeric.
						case "mission":
							int missionID = int.Parse(Id,CultureInfo.InvariantCulture);
							return MissionSystem.Singleton.CurrentMissions[missionID-1].IsComplete;
						default:
							return false;
					}
			}
		}
		
		/// <summary>
		/// Upgradables return their saved level, stored under PersistID and starting at 0 when
		/// absent; other types return -1.
		/// </summary>
		public int CurrentLevel 
		{
			get{
				if(type.Equals("upgradable")){
					if(!MobUILoadSaveManager.Singleton.Contains(PersistID)){
						MobUILoadSaveManager.Singleton.SetElement<int>(PersistID,0);
					}
					return MobUILoadSaveManager.Singleton.GetElement<int>(PersistID);
				}
				return -1;
			}
		}
		
		public MobUIStoreItemPeriod Period
		{
			get{return period;}
			set{period = value;}
		}
		
		public MobUIStoreItemSale Sale
		{
			get{return sale;}
			set{sale = value;}
		}
		
	}
}
