/*
 * Final tutorial step. It re-enables back control, every section, other button, item and buy
 * button collider, and both drag panels, refreshes each item's data, then destroys the tutorial
 * object on its first Update.
 */
using UnityEngine;

namespace Tutorial.Store
{
	public class TutorialStoreNormalState : TutorialStoreBaseState
	{
		#region implemented abstract members of MobUI.Util.FSM.MobUIFSMState
		
		public override void Begin ()
		{
			Entity.SceneBackControl.enabled = true;
			
			foreach (GameObject section in Entity.ButtonSections)
			{
				section.collider.enabled = true;
			}
			
			foreach (GameObject button in Entity.OtherButtons)
			{
				button.collider.enabled = true;
			}
			
			foreach (GameObject item in Entity.Items)
			{
				item.GetComponent<StoreItemBehaviour>().UpdateData();
				item.collider.enabled = true;
			}

			Entity.BuyButton.collider.enabled = true;
			if (Entity.BuyButtonItem != null)
			{
				Entity.BuyButtonItem.collider.enabled = true;
			}
			
			Entity.DraggablePanel.enabled = true;
			Entity.UpgradableDraggablePanel.enabled = true;
		}
		
		public override void Update ()
		{
			base.Update();
			
			// Runs after Begin has restored the store's controls, so removing the tutorial object
			// ends the tutorial and leaves those controls enabled.
			GameObject.Destroy(Entity.gameObject);
		}	
		
		#endregion
	}
}
