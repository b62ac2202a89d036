/*
 * The bomb HUD button shows the bomb count and an on or off sprite, refreshed every tenth frame. A
 * drag starts a bomb drag, or opens the store additively when no bombs are left. In tutorial
 * levels the count reads 99 and drags always start.
 */
using UnityEngine;
using MobUI.Manager;

public class BombButtonBehaviour : MonoBehaviour
{
		private Collider buttonCollider;
		private UISprite sprite;
		private UILabel label;

		public bool IsTutorial {
				get { return LevelManager.GetInstance ().UnlimitedBombs;}
		}
    
		void Start ()
		{
				PlayerBehaviour.Instance.BombTutorial = IsTutorial;
        
				this.sprite = transform.Find ("Background").GetComponent<UISprite> ();
				this.label = transform.Find ("Label").GetComponent<UILabel> ();
				
				this.UpdateData ();
		}
    
		void Update ()
		{
				// Refreshing every tenth frame limits save-manager reads; at 60 fps the label can
				// lag by up to a sixth of a second.
				if (Time.frameCount % 10 == 0)
						this.UpdateData ();
		}
    
		void UpdateData ()
		{
				var count = RENVINIXLoadSaveManager.GetConsumableBombAmount ();
				if (IsTutorial)
						count = 99;

				label.text = count.ToString ();
				
				// At zero only the sprite changes, so the button still receives drags, and OnDrag
				// sends them to the store.
				if (count > 0) {
						sprite.spriteName = "Game/HUD/bomb";
						collider.enabled = true;
				} else {
						sprite.spriteName = "Game/HUD/bomb_off";
				}
		}
		
		void OnDrag ()
		{
				var count = RENVINIXLoadSaveManager.GetConsumableBombAmount ();
				if (IsTutorial) {
						PlayerBehaviour.Instance.StartBombDrag ();
				} else if (count > 0) {
						PlayerBehaviour.Instance.StartBombDrag ();
				} else{
						var currentCamera = NGUITools.FindInParents<UICamera> (gameObject);
						// Records the current scene name, its index and its camera, and sets
						// StoreLoadSection to "0", before the store loads on top.
						MobUILoadSaveManager.Singleton.SetTempElement<string> ("LastScene", Application.loadedLevelName);
						MobUILoadSaveManager.Singleton.SetTempElement<int> ("LastSceneID", Application.loadedLevel);
						MobUILoadSaveManager.Singleton.SetTempElement<UICamera> ("LastSceneCamera", currentCamera);
						MobUILoadSaveManager.Singleton.SetTempElement<string> ("StoreLoadSection", "0");
						Application.LoadLevelAdditive ("Store");
				}				
		}
}
