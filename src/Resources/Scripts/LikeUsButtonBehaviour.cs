/*
 * On click, saves a facebook like flag as true, triggers the Facebook like, logs analytics and
 * hides the parent object.
 */
using UnityEngine;
using MobUI.Manager;
using GALBENO;

public class LikeUsButtonBehaviour : MonoBehaviour {

	
	void OnClick () {
		
		MobUILoadSaveManager.Singleton.SetElement<bool>("facebook.like.playscape", true);
		BHUtil.Singleton.LikeFacebook();
		
		PlayscapePlugin.Singleton.Analytics(string.Format("FacebookPopUp/{0}/{1}",1,"PlayscapePage"));
		
		NGUITools.SetActive(this.transform.parent.gameObject, false);

	}

}
