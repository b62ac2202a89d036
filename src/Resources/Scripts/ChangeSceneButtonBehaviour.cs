/*
 * On click, logs a Scene/Enter analytics event and then loads Scene, through the popup manager
 * when IsAssync is set or directly otherwise.
 */
using UnityEngine;
using GALBENO;

public class ChangeSceneButtonBehaviour : MonoBehaviour {

	public string Scene;
	public bool IsAssync = false;
	
	private void OnClick()
	{
		PlayscapePlugin.Singleton.Analytics(string.Format ("{0}/Enter",Scene));
		
		if(IsAssync)
		{
			MobUI.Manager.MobUIPopupManager.Singleton.LoadScene(Scene);			
		}
		else
		{
			Application.LoadLevel(Scene);
		}
}
}
