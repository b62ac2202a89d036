/*
 * Tutorial step that leaves only the chosen item's buy button clickable. Every other collider and
 * both drag panels are disabled, and the buy button gets a listener that sends BuyItem. Clicking
 * it moves to the normal state.
 */
using UnityEngine;

namespace Tutorial.Store
{
	public class TutorialStoreBuyButtonState : TutorialStoreBaseState
	{
		#region implemented abstract members of MobUI.Util.FSM.MobUIFSMState
		
		public override void Begin ()
		{
			base.Begin();
			
			SetActiveElements();
			
			FocusElement();
		}
		
		public override void Update ()
		{
			base.Update();
			
			// Replays the cursor tap whenever no coroutine is running, so the tap loops for as
			// long as this state lasts.
			if (!Entity.IsAnimating)
			{
				Entity.SendMessage("PlayCursorAnimation", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		public override void End ()
		{
			base.End();
		}
		
		
		#endregion
		
		public override void SetActiveElements ()
		{
			foreach (GameObject section in Entity.ButtonSections)
			{
				section.collider.enabled = false;
			}
			
			foreach (GameObject button in Entity.OtherButtons)
			{
				button.collider.enabled = false;
			}
			
			foreach (GameObject item in Entity.Items)
			{
				item.collider.enabled = false;
			}
			
			// BuyButtonItem is set by the item-selection state, which is the only state that
			// transitions here.
			Entity.BuyButtonItem.collider.enabled = true;
			// The listener is added only once, so repeated refreshes from UpdateItem never stack
			// duplicate senders.
			if (Entity.BuyButtonItem.GetComponent<TutorialStoreButtonEventListenerBehaviour>() == null)
			{
				Entity.BuyButtonItem.AddComponent<TutorialStoreButtonEventListenerBehaviour>();
				TutorialStoreButtonEventListenerBehaviour button_listener = Entity.BuyButtonItem.GetComponent<TutorialStoreButtonEventListenerBehaviour>();
				button_listener.EventReceiver = Entity.gameObject;
				button_listener.EventMethod = "BuyItem";
			}
			
			Entity.DraggablePanel.enabled = false;
			Entity.UpgradableDraggablePanel.enabled = false;
		}
		
		public override void FocusElement ()
		{
			// This is mask setting.
			Vector3 mask_pos = Entity.BuyButtonItem.transform.position;
			// Converts the position to the tutorial's local space, because Mask and Cursor are its
			// children; z is flattened to 0.
			mask_pos = Entity.transform.InverseTransformPoint(mask_pos);
			mask_pos.z = 0;
			
			Entity.Mask.transform.localPosition = mask_pos;
			Entity.Mask.transform.localScale = new Vector3(1.8f, 0.7f, 1);

			// This is cursor setting.
			TweenPosition.Begin(Entity.Cursor, 0.3f, mask_pos); 
			
			// Play the animation.
			Entity.SendMessage("ShowMask", SendMessageOptions.DontRequireReceiver);
		}
		
		public override void BuyItem ()
		{
			StateMachine.ChangeState(new TutorialStoreNormalState());
		}
	}
}
