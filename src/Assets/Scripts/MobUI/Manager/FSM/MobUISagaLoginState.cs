using System;

namespace MobUI.Manager.FSM {
	public class MobUISagaLoginState : MobUISagaBaseState
	{
		private Action success;
		private Action<String> fail;
		
		public MobUISagaLoginState(Action success, Action<String> fail) {
			this.success = success;
			this.fail = fail;
		}
		
		public override void Begin ()
		{
			base.Begin ();
			
			MobUISagaSocialFacade.Login(() => {
				StateMachine.ChangeState(new MobUISagaFacebookState());
				if (this.success != null) {
					this.success();
				}
			}, (string message) => {
				StateMachine.RevertToPreviousState();
				if (this.fail != null) {
					this.fail(message);
				}
			});
		}
	}
}
