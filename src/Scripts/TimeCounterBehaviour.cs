/*
 * The time HUD. Start picks the on or off sprite from the level type, and Update shows the
 * remaining time with one decimal.
 */
using UnityEngine;
using System.Globalization;
using CandyMaze.Level;
using CandyMaze;

public class TimeCounterBehaviour : MonoBehaviour
{	
		private UISprite sprite;
		private UILabel label;
		public GameObject pausePopup;
		private float time;
		
		void Awake(){
				sprite = transform.Find("Background").GetComponent<UISprite>();
				label = transform.Find("Label").GetComponent<UILabel>();
		}

		void Start(){
				var level = LevelManager.GetInstance().CurrentLevel;
				// Only TIME_LIMIT levels show the label; on other levels its text keeps updating
				// but stays hidden.
				if (level.type == CandyLevelType.TIME_LIMIT){
						sprite.spriteName = "Game/HUD/time";
						label.enabled = true;
				}else{
						sprite.spriteName = "Game/HUD/time_off";
						label.enabled = false;
				}
		
		}
	
		void Update ()
		{
			var levelManager = LevelManager.GetInstance();
			time = Mathf.Max (0, levelManager.CurrentLevel.timeLimit - levelManager.TimeSpent);
            // The value is clamped at zero and formatted with the invariant culture, so 12.34
            // seconds left shows "12.3" on any device locale.
            label.text = time.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
		}
}
