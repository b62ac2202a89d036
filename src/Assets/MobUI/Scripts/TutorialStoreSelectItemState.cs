/*
 * Tutorial step that lets the player open only the item whose Id equals ItemId. Sections, other
 * buttons and every other item lose their colliders, and the matching item gets a listener that
 * sends OpenItem. Its BuyButton child is recorded for the next step but kept disabled. Clicking
 * the item hides the mask through a transition state, then moves to the buy-button step.
 */
using UnityEngine;

namespace Tutorial.Store
{
	public class TutorialStoreSelectItemState : TutorialStoreBaseState
	{
		private GameObject selectedItem;
		/// <summary>
		/// Set once FocusElement has run, so later refreshes leave the mask and cursor where they
		/// are.
		/// </summary>
		private bool focused;

		#region implemented abstract members of MobUI.Util.FSM.MobUIFSMState
		
		public override void Begin ()
		{
			base.Begin();
			
			focused = false;
			
			SetActiveElements();
		}

		public override void Update ()
		{
			base.Update();
			
			if (!Entity.IsAnimating)
			{
				Entity.SendMessage("PlayCursorAnimation", SendMessageOptions.DontRequireReceiver);
			}
		}

		
		#endregion
		
		public override void SetActiveElements ()
		{
			// Disable all the section buttons.
			foreach (GameObject section in Entity.ButtonSections)
			{
				section.collider.enabled = false;
			}
			
			foreach (GameObject button in Entity.OtherButtons)
			{
				button.collider.enabled = false;
			}
			
			// Only enable the selected item and disable the other items.
			foreach (GameObject item in Entity.Items)
			{
				// Items may register after Begin; if none matches yet, selectedItem stays null and
				// focusing waits for a later UpdateItem refresh.
				if (item.GetComponent<StoreItemBehaviour>().StoreItem.Id.Equals(Entity.ItemId))
				{
					selectedItem = item;

					if (selectedItem.GetComponent<TutorialStoreButtonEventListenerBehaviour>() == null)
					{
						selectedItem.AddComponent<TutorialStoreButtonEventListenerBehaviour>();
						TutorialStoreButtonEventListenerBehaviour button_listener = selectedItem.GetComponent<TutorialStoreButtonEventListenerBehaviour>();
						button_listener.EventReceiver = Entity.gameObject;
						button_listener.EventMethod = "OpenItem";
					}
					
					item.collider.enabled = true;
				}
				else
				{
					item.collider.enabled = false;
				}
			}			

			if (selectedItem != null)
			{
				Entity.BuyButtonItem = selectedItem.transform.Find("BuyButton").gameObject;
				// Kept disabled so the buy button cannot be pressed before the item has been
				// opened.
				Entity.BuyButtonItem.collider.enabled = false;
			}
			
			Entity.DraggablePanel.enabled = false;
			Entity.UpgradableDraggablePanel.enabled = false;
			
			if (selectedItem != null && !focused)
			{
				FocusElement();
			}
		}
		
		public override void FocusElement ()
		{
			// This is mask setting.
			Vector3 mask_pos = selectedItem.transform.position;
			mask_pos = Entity.transform.InverseTransformPoint(mask_pos);
			mask_pos.z = 0;
			// Places the mask 50 units below the item's pivot, and the cursor tweens to that same
			// point.
			mask_pos.y -= 50;
			
			Entity.Mask.transform.localPosition = mask_pos;
			Entity.Mask.transform.localScale = new Vector3(6.5f, 1, 1);
			
			// This is cursor setting.
			TweenPosition.Begin(Entity.Cursor, 0.3f, mask_pos);
			
			focused = true;
			
			// Play the animation.
			Entity.SendMessage("ShowMask", SendMessageOptions.DontRequireReceiver);
		}

		public override void OpenItem ()
		{
			StateMachine.ChangeState(new TutorialStoreTransitionState(new TutorialStoreBuyButtonState()));
		}
	}
}
