/*
 * Base state for the saga manager's state machine that tracks connectivity. Every tenth frame,
 * Update starts a coroutine on the shared behaviour host; the coroutine requests a fixed web page
 * and sets IsOnline from whether the request finished without error. LoginWithFacebook hands
 * control to a login state that carries the callbacks.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MobUI.Manager.FSM {
	public class MobUISagaBaseState : MobUI.Util.FSM.MobUIFSMState<MobUISagaManager> {
		
		private bool isOnline;
		private WWW checkConnection;
		
		public virtual bool IsOnline {
			get {
				return this.isOnline;
			}
		}
		
		public virtual bool IsLogged {
			get {
				return true;
			}
		}
		
		public override void Update ()
		{
			base.Update();
							
			if ((Time.frameCount % 10) == 0 && BHAAPI.Singleton.BHAPIBehaviour != null) {
				BHAAPI.Singleton.BHAPIBehaviour.StartCoroutine(this.HasInternetConnection());
			}
		}		
		
		public virtual void LoginWithFacebook(Action success, Action<String> fail) {
			StateMachine.ChangeState(new MobUISagaLoginState(success, fail));
		}
		
		public virtual void GetUserData(Action success, Action<String> fail) {
			
		}				
		
		protected IEnumerator HasInternetConnection() {
			
			// A non-null request means one is still in flight, so at most one check runs at a
			// time.
			if (this.checkConnection == null) {				
				checkConnection = new WWW("http://www.google.com");				
				yield return checkConnection;
				
				isOnline = string.IsNullOrEmpty(checkConnection.error);
				
				checkConnection = null;
			}
		}		
	}
}
