/*
 * Every tenth frame while the current user is not online, this saga state asks the social facade
 * for the player avatar and replaces CurrentUser with it on success.
 */
using UnityEngine;

namespace MobUI.Manager.FSM {
	public class MobUISagaFacebookState : MobUISagaBaseState
	{
		bool isGettingUserData = false;
		
		public override void Update ()
		{
			base.Update ();

			if ((Time.frameCount % 10) == 0) {
				this.GetUserAvatar();
			}
		}
		
		private void GetUserAvatar() {
			if (!this.Entity.CurrentUser.IsOnline && !this.isGettingUserData) {
				// The flag is cleared on both success and failure, so a failed fetch is retried on
				// a later tenth frame.
				this.isGettingUserData = true;
				MobUISagaSocialFacade.GetPlayerAvatar((MobUIAvatar playerAvatar) => {
					
					this.Entity.CurrentUser = playerAvatar;
					this.isGettingUserData = false;
					
				}, (string message) => {
					this.isGettingUserData = false;
				});
			}
		}
	}
}
