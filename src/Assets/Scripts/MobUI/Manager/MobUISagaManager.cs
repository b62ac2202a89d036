using System;
using MobUI.Util.FSM;
using MobUI.Manager.FSM;

namespace MobUI.Manager {
	public class MobUISagaManager
	{
		private static MobUISagaManager singleton;
		
		private MobUIFSM<MobUISagaManager> stateMachine;
		private MobUIAvatar currentUser;
		
		public MobUISagaManager ()
		{
			this.currentUser = new MobUIAvatar();
			this.stateMachine = new MobUIFSM<MobUISagaManager>(this);
			this.stateMachine.ChangeState(new MobUISagaBaseState());
		}
		
		public static MobUISagaManager Singleton {
			get {
				if (singleton == null) {
					singleton = new MobUISagaManager();
				}
				return singleton;
			}
		}
		
		public MobUIAvatar CurrentUser {
			get {
				return this.currentUser;
			}
			set {
				this.currentUser = value;
			}
		}
		
		public void Update() {
			this.stateMachine.Update();
		}
	}
}
