/*
 * Shows an achievement banner. fillAchievement sets the hudMission temp flag, fills the label and
 * sprite from one ID and starts Show. Show slides the banner in, holds it, slides it back,
 * destroys it and clears the AchievementShow flag.
 */
using UnityEngine;
using System.Collections;
using MobUI.Manager;

public class AchievementInterface : MonoBehaviour 
{	
		public UILabel AchievementTitle;
		public UISprite AchievementSprite;
		Vector3 initialPosition = new Vector3 (1.015625f, 736.3654f, -723.1855f);
		Vector3 endPosition = new Vector3 (1.019596f, 314.1646f, -723.1855f);

		public void fillAchievement (string achievementID)
		{
				MobUILoadSaveManager.Singleton.SetTempElement<bool> ("hudMission", true);
				AchievementTitle.text = achievementID.Localize ();
				AchievementSprite.spriteName = achievementID;
				transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
				StartCoroutine (Show ());
		}
	
		public IEnumerator Show ()
		{
				transform.localPosition = initialPosition;
				TweenPosition.Begin (this.gameObject, 1.0f, endPosition);
				TweenScale.Begin (this.gameObject, 2.5f, new Vector3 (1f, 1f, 1f));
				// The five seconds count from the start of the one-second slide-in, so the banner
				// rests for about four seconds.
				yield return new WaitForSeconds (5.0f);
				TweenPosition.Begin (this.gameObject, 1.0f, initialPosition);
				yield return new WaitForSeconds (0.3f);
				Destroy (this.gameObject);
				// This still runs after the Destroy above, because Unity destroys the object only
				// at the end of the frame.
				MobUILoadSaveManager.Singleton.SetTempElement<bool> ("AchievementShow", false);
		}

}
