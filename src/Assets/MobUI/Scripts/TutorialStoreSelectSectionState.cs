/*
 * First tutorial step. Only the section tab whose Index equals TutorialSectionIndex stays
 * clickable, and it gets a listener that sends OpenSection; other tabs, other buttons, items, both
 * drag panels and the main buy button are disabled. The mask and cursor are placed on that tab and
 * faded in. A click moves through a mask-hiding transition to the item step.
 */
using UnityEngine;

namespace Tutorial.Store
{
	public class TutorialStoreSelectSectionState : TutorialStoreBaseState
	{
		private GameObject selectedSection;
		
		#region implemented abstract members of MobUI.Util.FSM.MobUIFSMState
		
		public override void Begin ()
		{
			base.Begin();

			SetActiveElements();

			FocusElement();
			
			// Activated after positioning, so the mask and cursor appear already on the tab while
			// their fades start from zero alpha.
			Entity.Cursor.gameObject.SetActiveRecursively(true);
			Entity.Mask.SetActiveRecursively(true);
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
			// Only enable the selected section button and disable the other section buttons.
			foreach (GameObject section in Entity.ButtonSections)
			{
				// Tabs register from their own Awake, so the matching tab must already exist when
				// Begin runs for FocusElement to have a target.
				if (section.GetComponent<StoreTabDragButtonBehaviour>().Index == Entity.TutorialSectionIndex)
				{
					selectedSection = section;
					section.collider.enabled = true;
					
					if (selectedSection.GetComponent<TutorialStoreButtonEventListenerBehaviour>() == null)
					{
						selectedSection.AddComponent<TutorialStoreButtonEventListenerBehaviour>();
						TutorialStoreButtonEventListenerBehaviour button_listener = selectedSection.GetComponent<TutorialStoreButtonEventListenerBehaviour>();
						button_listener.EventReceiver = Entity.gameObject;
						button_listener.EventMethod = "OpenSection";
					}
				}
				else
				{
					section.collider.enabled = false;
				}
			}
			
			foreach (GameObject button in Entity.OtherButtons)
			{
				button.collider.enabled = false;
			}
			
			// Disable all the items.
			foreach (GameObject item in Entity.Items)
			{
				item.collider.enabled = false;
			}			
		
			Entity.DraggablePanel.enabled = false;
			Entity.UpgradableDraggablePanel.enabled = false;
			
			// The main BuyButton is switched off here and is re-enabled only by the normal state.
			Entity.BuyButton.collider.enabled = false;
		}
		
		public override void FocusElement ()
		{
			// This is mask setting.
			Vector3 mask_pos = selectedSection.transform.position;
			mask_pos = Entity.transform.InverseTransformPoint(mask_pos);
			mask_pos.z = 0;
			
			Entity.Mask.transform.localPosition = mask_pos;
			Entity.Mask.transform.localScale = new Vector3(2.45f, 1, 1);

			// This is cursor setting.
			Entity.Cursor.transform.localPosition = mask_pos;
			
			// Play the animation.
			Entity.SendMessage("ShowMask", SendMessageOptions.DontRequireReceiver);
			Entity.SendMessage("ShowCursor", SendMessageOptions.DontRequireReceiver);
		}

		public override void OpenSection ()
		{
			StateMachine.ChangeState(new TutorialStoreTransitionState(new TutorialStoreSelectItemState()));
		}
	}
}
