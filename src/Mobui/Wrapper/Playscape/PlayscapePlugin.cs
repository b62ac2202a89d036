/*
 * Lazily created, replaceable singleton over the Playscape plugin. It covers page and catalog
 * display, lifecycle notices, analytics, and a coin wallet whose last queried balance is cached in
 * currentCoins.
 */
using System;
using GALBENO.Wrapper;
using UnityEngine;

namespace GALBENO
{
	public class PlayscapePlugin
	{

		private static PlayscapePlugin singleton;
		bool initialized;
		int currentCoins;

		public PlayscapePlugin ()
		{
		}

		public static PlayscapePlugin Singleton {
			get { if (singleton == null) {
					singleton = new PlayscapePlugin ();
				}

				return singleton; }

			set { singleton = value;}

		}

		public int CurrentCoins
		{
			get {return currentCoins; }
			set {currentCoins = value;}
		}

		public void Initialize(Action<string> initialize)
		{
			// Subscribes rather than starting anything. The caller's action receives every init
			// result string, and initialized becomes true only on SUCCESS. Each call adds another
			// subscription.
			PlayscapeManager.onInitResultEvent += (string obj) => {
				initialize(obj);
				if (obj.Equals("SUCCESS")) {
					initialized = true;
				}
			};
		}

		public void ShowGamePage ()
		{
			Playscape.showPage ();
		}


		public void ShowCatalog ()
		{
			Playscape.showCatalog ();
		}

		public void OnPause ()
		{
			Playscape.onPause ();
		}

		public int UpdatePlayscapeCoins()
		{
			currentCoins = Playscape.queryCoinBalance();

			return currentCoins;
		}





		public void ChargePlayscapeCoins(string id, int ammount, Action success, Action fail)
		{
			// Both actions are wrapped as Java runnables for the plugin to call back. Binding
			// Invoke here means neither action may be null.
			Playscape.chargeCoins(ammount, id, new AndroidJavaRunnable(success.Invoke), new AndroidJavaRunnable(fail.Invoke));

			
		}

		public void DepositPlayscapeCoins(int ammount)
		{
			Playscape.depositCoins(ammount);
		}

		public void Exit()
		{
			Playscape.onGameExit();		
		}

		public void Analytics(string eventId)
		{
			// Event ids are sent under a custom/ prefix; for example, level_end becomes
			// custom/level_end.
			Playscape.analytics(string.Format("custom/{0}",eventId));
		}


	}
}
