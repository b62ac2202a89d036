/*
 * The potion HUD button shows the potion count and an on or off sprite, refreshed every tenth
 * frame. A click starts the potion effect, or opens the store when none are left. Tutorial levels
 * show 99 and never spend a potion.
 */
using UnityEngine;
using MobUI.Manager;

public class PotionButtonBehaviour : MonoBehaviour
{
		private UISprite potionSprite;
		private UILabel potionCountLabel;
		
		public bool IsTutorial {
				get { return LevelManager.GetInstance().UnlimitedPotions; }
		}

		void Awake ()
		{
				this.potionSprite = transform.Find ("Background").GetComponent<UISprite> ();
				this.potionCountLabel = transform.Find ("Label").GetComponent<UILabel> ();
				// Awake fills the button right away; after that, Update refreshes it only every
				// tenth frame.
				this.UpdateData ();
		}
    
		void Update ()
		{
				if (Time.frameCount % 10 == 0)
						this.UpdateData ();
		}
    
		void UpdateData ()
		{
				var count = RENVINIXLoadSaveManager.GetConsumablePotionAmount ();
				if (IsTutorial)
						count = 99;

				potionCountLabel.text = count.ToString ();
				
				if (count > 0) {
						potionSprite.spriteName = "Game/HUD/potion";
						collider.enabled = true;
				} else {
						potionSprite.spriteName = "Game/HUD/potion_off";
				}
		}
    
		void OnClick ()
		{
				var count = RENVINIXLoadSaveManager.GetConsumablePotionAmount ();
				if (IsTutorial) {
						PlayerBehaviour.Instance.StartPotionEffect();
				} else if (count > 0) {
						// Only the non-tutorial path spends a potion before the effect starts.
						LevelManager.GetInstance ().UsePotion ();
						PlayerBehaviour.Instance.StartPotionEffect();
				} else {
						var currentCamera = NGUITools.FindInParents<UICamera> (gameObject);
						// Saves the scene name, its index and its camera, plus section "0", before
						// the store loads additively over this scene.
						MobUILoadSaveManager.Singleton.SetTempElement<string> ("LastScene", Application.loadedLevelName);
						MobUILoadSaveManager.Singleton.SetTempElement<int> ("LastSceneID", Application.loadedLevel);
						MobUILoadSaveManager.Singleton.SetTempElement<UICamera> ("LastSceneCamera", currentCamera);
						MobUILoadSaveManager.Singleton.SetTempElement<string> ("StoreLoadSection", "0");
						Application.LoadLevelAdditive ("Store");
				}
		}
}
