/*
 * Lazily created singleton that forwards analytics calls to the Android Flurry plugin: a session
 * start, plain or parameterised events, and the end of timed events.
 */
using System.Collections.Generic;

namespace MobUI
{
	public class BHFlurry
	{

		private static BHFlurry   singleton;

		public BHFlurry ()
		{
		}


		public static BHFlurry  Singleton {
			get { if (singleton == null) {
					singleton = new BHFlurry ();
				}

				return singleton; }
		}

		public void Initialize(string apiKey , bool initializeAds, bool enableTestAds)
		{
			FlurryAndroid.onStartSession (apiKey,false,false);
		}


		public void LogEvent(string log,bool isTimed = false,Dictionary<string,string> parameters=null)
		{
			// A null dictionary selects the overload without parameters. EndEvent closes an event
			// logged with isTimed true under the same name.
			if (parameters == null)
				FlurryAndroid.logEvent (log, isTimed);
			else
				FlurryAndroid.logEvent (log, parameters, isTimed);
		}

		public void EndEvent(string log)
		{
			FlurryAndroid.endTimedEvent (log);
		}
	}
}
