/*
 * The time machine HUD button shows the uses left and enables itself only when there are uses and
 * a saved snapshot. A click restores the snapshot.
 */
using UnityEngine;
using MobUI.Manager;

public class TimeMachineButtonBehaviour : MonoBehaviour
{
		private UISprite sprite;
		private UILabel label;
		
		public bool IsTutorial {
				get { return LevelManager.GetInstance().UnlimitedTimeMachine; }
		}
		
		void Start ()
		{
				this.sprite = transform.Find ("Background").GetComponent<UISprite> ();
				this.label = transform.Find ("Label").GetComponent<UILabel> ();
				this.UpdateData ();
		}
    
		void Update ()
		{
				if (Time.frameCount % 10 == 0)
						this.UpdateData ();
		}
    
		void UpdateData ()
		{
				var count = LevelManager.GetInstance ().GetTimeMachineUsesAvailable ();
				if (IsTutorial)
						count = 99;

				label.text = count.ToString ();
				
				// Both a use and a snapshot are needed; zero uses, or no snapshot, disables the
				// collider so clicks stop.
				if (count > 0 && LevelManager.GetInstance ().IsSnapshotAvailable ()) {
						sprite.spriteName = "Game/HUD/timemachine";
						collider.enabled = true;
				} else {
						sprite.spriteName = "Game/HUD/timemachine_off";
						collider.enabled = false;
				}
		}
    
		void OnClick ()
		{
				var count = LevelManager.GetInstance ().GetTimeMachineUsesAvailable ();
				// In tutorial levels the snapshot loads without checking the count.
				if (IsTutorial) {
						LevelManager.GetInstance ().LoadSnapshot ();
				} else if (count > 0) {
						LevelManager.GetInstance ().LoadSnapshot ();
				}
		}
}
