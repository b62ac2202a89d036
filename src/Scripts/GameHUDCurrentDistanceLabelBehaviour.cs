/*
 * Shows the temp value currentDistance with a metre suffix, such as "120 m", or "0 m" when it is
 * unset.
 */
using UnityEngine;
using MobUI.Manager;

public class GameHUDCurrentDistanceLabelBehaviour : MonoBehaviour
{
		UILabel distanceLabel;
	
		void Awake ()
		{
				this.distanceLabel = GetComponent<UILabel> ();
				// Running Update once in Awake makes the label correct before the first frame.
				Update ();
		}
	
		void Update ()
		{
				int currDistance = 0;
				if (MobUILoadSaveManager.Singleton.ContainsTemp ("currentDistance"))
						currDistance = MobUILoadSaveManager.Singleton.GetTempElement<int> ("currentDistance");
            
				this.distanceLabel.text = string.Format ("{0} m", currDistance.ToString ());
		}
}
