/*
 * Intermediate step that disables sections, other buttons, items, the main buy button and the
 * first drag panel, then starts HideMask. It switches to its target state once no animation is
 * running.
 */
using UnityEngine;
using MobUI.Util.FSM;

namespace Tutorial.Store
{
	public class TutorialStoreTransitionState : TutorialStoreBaseState
	{
		private MobUIFSMState<TutorialStoreBehaviour> targetState;

		public TutorialStoreTransitionState(MobUIFSMState<TutorialStoreBehaviour> targetState)
		{
			this.targetState = targetState;
		}
		
		public override void Begin ()
		{
			base.Begin();
			
			SetActiveElements();

			Entity.SendMessage("HideMask", SendMessageOptions.DontRequireReceiver);
		}
		
		public override void Update ()
		{
			base.Update();
			
			// Waits until the mask fade started in Begin, and any other running animation, has
			// finished.
			if (!Entity.IsAnimating)
			{
				StateMachine.ChangeState(targetState);
			}
		}
		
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
			
			Entity.BuyButton.collider.enabled = false;
			
			Entity.DraggablePanel.enabled = false;
		}
	}
}
