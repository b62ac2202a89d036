/*
 * Base for store tutorial states. UpdateItem only raises a flag, and the next Update calls
 * SetActiveElements once, so several list changes collapse into one refresh. The other hooks do
 * nothing unless a state overrides them.
 */
using UnityEngine;

namespace Tutorial.Store
{
	public abstract class TutorialStoreBaseState : MobUI.Util.FSM.MobUIFSMState<TutorialStoreBehaviour>
	{
		private bool updateElements = false;
	
		#region implemented abstract members of MobUI.Util.FSM.MobUIFSMState
		public override void Update ()
		{
			base.Update();
			
			if (updateElements)
			{
				SetActiveElements();
				updateElements = false;
			}
		}
		
		public virtual void UpdateItem()
		{
			updateElements = true;
		}
		
		public virtual void SetActiveElements() {}

		public virtual void FocusElement() {}
		
		public virtual void OpenSection() {}
		
		public virtual void OpenItem() {}
		
		public virtual void BuyItem() {}
		
		#endregion
	}
}
