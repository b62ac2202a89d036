/*
 * Logs a share analytics event tagged with the level, then posts the localized "facebook.share"
 * text.
 */
using UnityEngine;
using MobUI.Manager;
using GALBENO;

public class FacebookShareButton : MonoBehaviour {
	void OnClick()
	{
		PlayscapePlugin.Singleton.Analytics( string.Format( "Facebook/Share/Level{0}/Displayed", MobUILoadSaveManager.Singleton.getPlayscapeLevel() ) );
		BHUtil.Singleton.PostOnFacebook(StringExtensions.Localize( "facebook.share" ) );
	}
}
