/*
 * Static pass-through layer over the AdColony plugin. Configuration and availability queries go
 * straight through. The show and offer methods start playback and route the plugin's completion
 * and reward callbacks back to caller-supplied actions. Those callbacks are assigned with = on
 * AdColony, so each show or offer call replaces any handler installed by an earlier call.
 */
using System;
using GALBENO.Wrapper;


namespace GALBENO.Wrapper
{
	public class AdColonyWrapper
	{
		public AdColonyWrapper ()
		{
		}

		public static void Configure( string app_version, string app_id, params string[] zone_ids)
		{
			AdColony.Configure( app_version, app_id, zone_ids);
		}

		public static bool IsVideoAvailable( string zone_id = null )
		{
			return AdColony.IsVideoAvailable( zone_id);
		}

		public static bool IsV4VCAvailable( string zone_id = null )
		{
			return AdColony.IsV4VCAvailable( zone_id);
		}

		public static string  GetDeviceID()
		{
			
			return AdColony.GetDeviceID();
		}

		public static string  GetOpenUDID()
		{
			
			return AdColony.GetOpenUDID();
		}

		public static string GetODIN1()
		{
			
			return AdColony.GetODIN1();
		}

		public static int GetV4VCAmount()
		{
			
			return AdColony.GetV4VCAmount();
		}

		public static int GetV4VCAmount( string zone_id )
		{
			
			return AdColony.GetV4VCAmount( zone_id);
		}

		public static string GetV4VCName()
		{
			
			return AdColony.GetV4VCName();
		}

		public static string GetV4VCName( string zone_id )
		{
			
			return AdColony.GetV4VCName( zone_id);
		}

		/// <summary>
		/// Starts a default-zone video. VideoFinished is wired to OnVideoFinished only when the
		/// plugin reports the video started; otherwise VideoFail runs at once. Both actions are
		/// invoked without null checks, so callers must pass non-null delegates.
		/// </summary>
		public static void ShowVideoAd(Action VideoFinished, Action VideoFail)
		{
			if ( ShowVideoAd()) 
			{
				AdColony.OnVideoFinished = () => {
					VideoFinished.Invoke();
				};
			}
			else 
			{
				VideoFail.Invoke();
			}
		}

		/// <summary>
		/// Same flow as the default-zone overload, aimed at zone_id.
		/// </summary>
		public static void ShowVideoAd(string zone_id, Action VideoFinished, Action VideoFail)
		{
			if ( ShowVideoAd( zone_id)) 
			{
				AdColony.OnVideoFinished = () => {
					VideoFinished.Invoke();
				};
			}
			else 
			{
				VideoFail.Invoke();
			}
		}

		/// <summary>
		/// Shows a reward video and passes popup_result to the plugin unchanged. On success, both
		/// the finish and the reward result (success flag, reward name, amount) are routed to the
		/// caller. If the plugin refuses, only VideoFail runs.
		/// </summary>
		public static void ShowV4VC( bool popup_result,Action VideoFinished, Action VideoFail, Action<bool, string, int> V4VCResult)
		{
			if ( AdColony.ShowV4VC( popup_result)) 
			{
				AdColony.OnVideoFinished = () => {
					VideoFinished.Invoke();
				};
				AdColony.OnV4VCResult = ( bool success, string name, int amount) => {
					V4VCResult.Invoke( success, name, amount);
				};

			}
			else 
			{
				VideoFail.Invoke();
			}
		
		}

		public static void ShowV4VC(bool popup_result, string zone_id, Action VideoFinished, Action VideoFail, Action<bool, string, int> V4VCResult)
		{
			if ( AdColony.ShowV4VC(popup_result, zone_id)) 
			{
				AdColony.OnVideoFinished = () => {
					VideoFinished.Invoke();
				};
				AdColony.OnV4VCResult = ( bool success, string name, int amount) => {
					V4VCResult.Invoke( success, name, amount);
				};
				
			}
			else 
			{
				VideoFail.Invoke();
			}
		}

		/// <summary>
		/// Handlers are installed before the offer is made, and there is no failure path. The
		/// plugin's start, finish and reward callbacks are the only feedback.
		/// </summary>
		public static void OfferV4VC(bool popup_result, Action VideoStart, Action VideoFinished, Action<bool, string, int> V4VCResult) 
		{
			AdColony.OnVideoFinished = () => {
				VideoFinished.Invoke();
			};
			AdColony.OnV4VCResult = ( bool success, string name, int amount) => {
				V4VCResult.Invoke( success, name, amount);
			};
			AdColony.OnVideoStarted = () => {
				VideoStart.Invoke();
			};
			AdColony.OfferV4VC( popup_result);
		}
		
		public static void OfferV4VC(bool popup_result, string zone_id, Action VideoStart, Action VideoFinished, Action<bool, string, int> V4VCResult) 
		{
			AdColony.OnVideoFinished = () => {
				VideoFinished.Invoke();
			};
			AdColony.OnV4VCResult = ( bool success, string name, int amount) => {
				V4VCResult.Invoke( success, name, amount);
			};
			AdColony.OnVideoStarted = () => {
				VideoStart.Invoke();
			};
			AdColony.OfferV4VC( popup_result, zone_id);
		}


		/// <summary>
		/// Private forwarders. Only the ShowVideoAd overloads above call through these; the public
		/// ShowV4VC overloads call AdColony directly.
		/// </summary>
		private static bool ShowV4VC( bool popup_result)
		{
			
			return AdColony.ShowV4VC( popup_result);
		}

		private static bool ShowV4VC( bool popup_result, string zone_id)
		{
			
			return AdColony.ShowV4VC( popup_result, zone_id);
		}

		private static bool ShowVideoAd()
		{
			
			return AdColony.ShowVideoAd();
		}

		private static bool ShowVideoAd( string zone_id )
		{
			
			return AdColony.ShowVideoAd( zone_id);
		}
	}
}
