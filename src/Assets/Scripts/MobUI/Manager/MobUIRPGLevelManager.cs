/*
 * Handles RPG level-up rewards and feature unlocks. The current level comes from saved data, and
 * per-level settings come from the rpg constants under levels.N. PopupUnlockLevelUp decides which
 * popups to show for the current level. The reward popup grants the level's reward items either
 * once or doubled. GetReward and GetRewardElement write the granted amounts or ownership flags
 * into saved data, and also serve tutorial rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace MobUI.Manager {

	
	public class MobUIRPGLevelManager
	{
		private static MobUIRPGLevelManager singleton;
		
		public MobUIRPGLevelManager ()
		{			
		}
		
		public static MobUIRPGLevelManager Singleton {
			get {
				if (singleton == null) {
					singleton = new MobUIRPGLevelManager();
				}
				return singleton;
			}
		}		
		
		public int CurrentLevel {
			get {
				// Read from the save on every access, so it reflects level changes without any
				// caching.
				return MobUILoadSaveManager.Singleton.GetRPGLevel();
			}
		}
		
		public Hashtable CurrentLevelInfo {
			get {
				int level = this.CurrentLevel;
				string keyLevel = string.Format("levels.{0}", level);
				// Returns null when the current level has no entry, so callers must handle a
				// missing level.
				if (MobUIConstantsManager.Singleton.Contains("rpg", keyLevel)) {
					return MobUIConstantsManager.Singleton.GetElement<Hashtable>("rpg", keyLevel);
				}
				return null;
			}
		}
		
		public void PopupUnlockLevelUp() {
			// Expects CurrentLevelInfo to be non-null, since Contains is called on it directly.
			// With an unlock section, the unlock id picks the branch; without one, only the reward
			// popup is shown.
			Hashtable levelInfo = this.CurrentLevelInfo;
			if (levelInfo.Contains("unlock")) {
				string storeID = levelInfo.GetElement<string>("unlock.id");
				
				// craft, slotmachine and store each persist an unlock flag first, then show a
				// single-button popup with closing disabled whose button changes scene.
				if (storeID.Equals("craft")) {
					MobUILoadSaveManager.Singleton.SetElement<bool>("unlock.craft", true);
					MobUI.Manager.MobUIPopupManager.Singleton.ShowPopup(
					    "popup.alchemy.title".Localize(), 
					    "popup.alchemy.text".Localize(), 
					    "popup.alchemy.button1Text".Localize(), 
					    (UnityEngine.GameObject go) => {
					        Application.LoadLevel("Craft");
					    },
					    null,
					    null,
					    null,
					    false
					);	
				}
				else if (storeID.Equals("slotmachine")) {
					MobUILoadSaveManager.Singleton.SetElement<bool>("unlock.slotmachine", true);
					MobUI.Manager.MobUIPopupManager.Singleton.ShowPopup(
					    "popup.slotmachine.title".Localize(), 
					    "popup.slotmachine.text".Localize(), 
					    "popup.slotmachine.button1Text".Localize(), 
					    (UnityEngine.GameObject go) => {
					        Application.LoadLevel("Slotmachine");
					    },
					    null,
					    null,
					    null,
					    false
					);	
				}
				else if (storeID.Equals("store")) {
					MobUILoadSaveManager.Singleton.SetElement<bool>("unlock.store", true);
					MobUI.Manager.MobUIPopupManager.Singleton.ShowPopup(
					    "popup.store.title".Localize(), 
					    "popup.store.text".Localize(), 
					    "popup.store.button1Text".Localize(), 
					    (UnityEngine.GameObject go) => {
							UnityEngine.Object.Destroy(go.transform.parent.gameObject);														
							// Temp values remember the scene name, index and camera to return to,
							// because the store is loaded additively on top of the current scene.
							MobUILoadSaveManager.Singleton.SetTempElement<string>("LastScene", Application.loadedLevelName);
							MobUILoadSaveManager.Singleton.SetTempElement<int>("LastSceneID", Application.loadedLevel);
							MobUILoadSaveManager.Singleton.SetTempElement<UICamera>("LastSceneCamera", NGUITools.FindInParents<UICamera>(go));							
					        // Flags the store tutorial to start and opens store section 0.
					        MobUILoadSaveManager.Singleton.SetTempElement<bool>("tutorial.store.start", true);
					        MobUILoadSaveManager.Singleton.SetTempElement<string>("StoreLoadSection", "0");
					        Application.LoadLevelAdditive("Store");
					    },
					    null,
					    null,
					    null,
					    false
					);
				}
				else {
					
					// Any other unlock id first shows the level reward popup. Whichever button is
					// pressed grants the reward, destroys that popup, then runs this delegate to
					// show the unlock popup with the level's images and a button into the
					// configured store section.
					ClickDelegate unlockDelegate = (UnityEngine.GameObject go) => {
						
						List<ImageInfo> images = new List<ImageInfo>();
						foreach(string image in levelInfo.GetElement<ArrayList>("unlock.images")) {
							// Unlock images carry no amount (-1) and no caption.
							images.Add(new ImageInfo(image, -1, string.Empty));
						}
						
						MobUI.Manager.MobUIPopupManager.Singleton.ShowPopup(
						    levelInfo.GetElement<string>("unlock.title").Localize(),
						    levelInfo.GetElement<string>("unlock.message").Localize(), 
						    "popup.gotostore".Localize(), 
						    (UnityEngine.GameObject go2) => {
						        UnityEngine.Object.Destroy(go2.transform.parent.gameObject);	
								
								MobUILoadSaveManager.Singleton.SetTempElement<string>("LastScene", Application.loadedLevelName);
								MobUILoadSaveManager.Singleton.SetTempElement<int>("LastSceneID", Application.loadedLevel);													
								MobUILoadSaveManager.Singleton.SetTempElement<UICamera>("LastSceneCamera", NGUITools.FindInParents<UICamera>(go2));							
						        MobUILoadSaveManager.Singleton.SetTempElement<string>("StoreLoadSection", levelInfo.GetElement<string>("unlock.storeSection"));
						        Application.LoadLevelAdditive("Store");
						    },
						    null,
						    null,
						    images,
						    false);
				
						// ShowPopup has to use the images before it returns, because the list is
						// emptied straight afterwards.
						images.Clear();
						images = null;												
						
					};
					
					this.PopupRewardLevelUp(
					    (GameObject go) => {							
							// Passing -1 grants the reward of whatever level is current at click
							// time.
							this.GetRewardLevelUp(1, -1);
							UnityEngine.Object.Destroy(go.transform.parent.gameObject);
							unlockDelegate(go);
						},
						(UnityEngine.GameObject go) => {
														
							// The share button posts the game description to Facebook and then
							// grants the reward doubled.
							GC.Collect();							
							Resources.UnloadUnusedAssets();
							BHUtil.Singleton.PostOnFacebook("facebook.feed.gamedescription".Localize());
							this.GetRewardLevelUp(2, -1);
							UnityEngine.Object.Destroy(go.transform.parent.gameObject);
							unlockDelegate(go);							
						},												
						-1);
				}
				
								
			}
			else {
				this.PopupRewardLevelUp(null, null, -1);				
			}
		}
		
		public void PopupRewardLevelUp(ClickDelegate button1Delegate = null, ClickDelegate button2Delegate = null, int level = -1) {	
			// -1 stands for the current level. The resolved number is captured by the default
			// delegates, so the reward granted matches the level shown.
			if (level == -1) {
				level = this.CurrentLevel;				
			}			
			
			Hashtable hashLevel = this.GetLevelInfo(level);
			// The level entry must hold reward.items, reward.title and reward.message; a missing
			// level or key raises a null reference here.
			Hashtable reward = hashLevel["reward"] as Hashtable;
			ArrayList itens = reward["items"] as ArrayList;
			
			List<ImageInfo> images = new List<ImageInfo>();
			
			foreach (Hashtable item in itens) {				
				// Each reward item becomes an image with its amount and its localized name.
				images.Add(new ImageInfo(item["image"].ToString(), item.GetElement<int>("ammount"), item["name"].ToString().Localize()));
			}
			
			// Callers may pass their own handlers, and a null one gets the default: button 1
			// grants the reward once, while button 2 posts a share and grants it twice.
			if (button1Delegate == null) {
				button1Delegate = (UnityEngine.GameObject go) => {										
					this.GetRewardLevelUp(1, level);
					UnityEngine.Object.Destroy(go.transform.parent.gameObject);
				};
			}
			
			if (button2Delegate == null) {
				button2Delegate = (UnityEngine.GameObject go) => {													
					GC.Collect();					
					Resources.UnloadUnusedAssets();
					BHUtil.Singleton.PostOnFacebook("facebook.feed.gamedescription".Localize());
					this.GetRewardLevelUp(2, level);
					UnityEngine.Object.Destroy(go.transform.parent.gameObject);
				};
			}

			// The message key is resolved through the localization manager directly, while the
			// title and button labels go through Localize.
			string localizedMessage = MobUILocalizationManager.Singleton.GetElement(reward["message"].ToString());
			MobUI.Manager.MobUIPopupManager.Singleton.ShowPopup(
			    reward["title"].ToString().Localize(),
			    localizedMessage, 
			    "popup.getreward".Localize(), 
			    button1Delegate, 
			    "popup.sharedoublereward".Localize(), 
			    button2Delegate, 
			    images,
				false);
			
			images.Clear();
			images = null;
			
		}		
		
		/// <summary>
		/// multiply scales consumable amounts, for example 2 for the shared reward.
		/// </summary>
		public void GetRewardLevelUp(float multiply, int level = -1) {
			if (level == -1) {
				level = this.CurrentLevel;
			}
			
			Hashtable hashLevel = this.GetLevelInfo(level);			
			ArrayList itens = hashLevel.GetElement<ArrayList>("reward.items");
			
			this.GetReward(itens, multiply);			
		}
		
		public void GetRewardTutorial(string tutorial) {
			// Tutorial rewards live under <tutorial>.rewards in the tutorial constants and are
			// granted at face value.
			ArrayList rewards = MobUIConstantsManager.Singleton.GetElement<ArrayList>("tutorial", string.Format("{0}.rewards", tutorial));
			this.GetReward(rewards, 1);
		}
		
		public void GetReward(ArrayList rewards, float multiply = 1) {
			foreach (Hashtable item in rewards) {				
				this.GetRewardElement(item, multiply);
			}
		}
		
		public void GetRewardElement(Hashtable reward, float multiply = 1) {
			// Consumables add to a saved counter. Anything else is treated as an owned flag, and
			// multiply has no effect on it.
			if (reward["type"].ToString().Equals("consumable")) {
				
				string persistId = reward["id"].ToString();
				// A missing counter starts at 0 so that the read below succeeds.
				if (!MobUILoadSaveManager.Singleton.Contains(persistId)) {
					MobUILoadSaveManager.Singleton.SetElement<int>(persistId, 0);						
				}
				
				int ammount = reward.GetElement<int>("ammount");
				int currentAmmount = MobUILoadSaveManager.Singleton.GetElement<int>(persistId);
				// The scaled amount is truncated: ammount 5 with multiply 2 adds 10, and with
				// multiply 1.5 adds 7.
				MobUILoadSaveManager.Singleton.SetElement<int>(persistId, currentAmmount + (int)(ammount * multiply));
				
			} else {
				string persistId = reward["id"].ToString();
				if (!MobUILoadSaveManager.Singleton.Contains(persistId)) {
					MobUILoadSaveManager.Singleton.SetElement<bool>(persistId, false);
				}
				// Ownership ends up true whether or not the key existed before.
				MobUILoadSaveManager.Singleton.SetElement<bool>(persistId, true);
			}
		}
		
		/// <summary>
		/// Same lookup as CurrentLevelInfo but for any level number; returns null when levels.N is
		/// absent.
		/// </summary>
		private Hashtable GetLevelInfo(int level) {
			string keyLevel = string.Format("levels.{0}", level);			
			if (MobUIConstantsManager.Singleton.Contains("rpg", keyLevel)) {
				return MobUIConstantsManager.Singleton.GetElement<Hashtable>("rpg", keyLevel);
			}
			return null;
		}		
	}
}
