/*
 * Decides when to ask the player for a store rating and records when they give one. Prompt state
 * lives in saved data under rate.showCount, rate.lastReview and rate.lastVersion, and is compared
 * with the app version from the plugin constants. Once Rate stores the current version, no prompt
 * is offered until the version changes.
 */
using System;

using UnityEngine;

namespace MobUI.Manager
{
	public class MobUIRateManagerConstants {
		/// <summary>
		/// The prompt counter must exceed this value before a prompt is due.
		/// </summary>
		public const int NUMBER_TO_ACTIVE = 5;
		public const double HOURS_BETWEEN_REVIEW = 0.5; //30 minutes;
	}
	
	public class MobUIRateManager 
	{
		public static string ReviewLink {
			get {
				return MobUIConstantsManager.Singleton.GetElement<string>("plugins", "Rate.link");
			}
		}
		
		public static bool ShouldShowRatePopup() {
			int showCount = 0;
			if (MobUILoadSaveManager.Singleton.Contains("rate.showCount"))
				showCount = MobUILoadSaveManager.Singleton.GetElement<int>("rate.showCount");
						
			DateTime lastReview = DateTime.MinValue;
			if (MobUILoadSaveManager.Singleton.Contains("rate.lastReview"))
				lastReview = MobUILoadSaveManager.Singleton.GetElement<DateTime>("rate.lastReview");
			
			string lastVersion = string.Empty;
			if (MobUILoadSaveManager.Singleton.Contains("rate.lastVersion"))
				lastVersion = MobUILoadSaveManager.Singleton.GetElement<string>("rate.lastVersion");
			
			string appVersion = MobUIConstantsManager.Singleton.GetElement<string>("plugins", "General.version");
			
			// A version that has already been rated never prompts and leaves the counter
			// untouched.
			if (!appVersion.Equals(lastVersion)) {				
				// With no saved data, calls one to six raise the counter to 6 and return false.
				// The seventh call sees 6 > 5, and since lastReview defaults to DateTime.MinValue
				// the time check passes, so it returns true and resets the counter to 0.
				if (showCount > MobUIRateManagerConstants.NUMBER_TO_ACTIVE) {
					if ((System.DateTime.Now - lastReview).TotalHours > MobUIRateManagerConstants.HOURS_BETWEEN_REVIEW) {
						MobUILoadSaveManager.Singleton.SetElement<DateTime>("rate.showCount", System.DateTime.Now);
						
						showCount = 0;
						MobUILoadSaveManager.Singleton.SetElement<int>("rate.showCount", showCount);
						lastReview = System.DateTime.Now;
						MobUILoadSaveManager.Singleton.SetElement<DateTime>("rate.lastReview", lastReview);
						return true;
					}
				}
				
				showCount ++;
				MobUILoadSaveManager.Singleton.SetElement<int>("rate.showCount", showCount);
			}
			
			return false;
		}
		
		public static void ShowRateDialog() {			
			// The "not now" button and the close callback do nothing, so the counter reset inside
			// ShouldShowRatePopup stands and the next prompt needs another full round of calls.
			if (MobUIRateManager.ShouldShowRatePopup()) {
				
				MobUIPopupManager.Singleton.ShowAlertPopup(
					"popup.rate.title".Localize(),
					"popup.rate.message".Localize(),
					"popup.rate.notnow".Localize(),
					delegate (GameObject gameObject) {
					},
				    "popup.rate.ok".Localize(),
				    delegate (GameObject gameObject) {
						MobUIRateManager.Rate();					
				    },
					delegate () {
				    	
					}
				);
			}
		}
		
		public static bool RateAvailable() {
			string lastVersion = string.Empty;
			if (MobUILoadSaveManager.Singleton.Contains("rate.lastVersion"))
				lastVersion = MobUILoadSaveManager.Singleton.GetElement<string>("rate.lastVersion");
			
			string appVersion = MobUIConstantsManager.Singleton.GetElement<string>("plugins", "General.version");
						
			return !appVersion.Equals(lastVersion);
		}
		
		
		public static void Rate() {
			GALBENO.PlayscapePlugin.Singleton.Analytics("Rating/Yes");
			
			string appVersion = MobUIConstantsManager.Singleton.GetElement<string>("plugins", "General.version");			
			Application.OpenURL(MobUIRateManager.ReviewLink);				
			// Storing the version after opening the link is what stops further prompts for this
			// version.
			MobUILoadSaveManager.Singleton.SetElement<string>("rate.lastVersion", appVersion);
		}
		 
		
	}
}
