using UnityEngine;
using System.Collections;
using MobUI.Manager;
using MobUI.Manager.Data;

/// <summary>
/// Shows an achievement bar with the achievement's image and text, then slides it away and destroys it.
/// </summary>
public class AchievementBarBehaviour : MonoBehaviour 
{
	public void Show(Texture2D image, string text)
	{
		this.transform.Find("Label").GetComponent<UILabel>().text = text;	
		UITexture texture = NGUITools.AddWidget<UITexture>(this.transform.Find("Image").gameObject);
		// Shader.Find returns null if this shader is not included in the build.
		texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		texture.material.mainTexture = image;
		texture.transform.localScale = new Vector3(80, 80, 1);
		StartCoroutine(this.ShowAnimation());
	}		
	
	/// <summary>
	/// Slides in over 0.3 s and stays until 1 s after Show. It then slides out and is destroyed 1.4
	/// s after Show.
	/// </summary>
	private IEnumerator ShowAnimation()
	{
		TweenAnchorOffSet.Begin( this.gameObject, 0.3f, new Vector3(0f, -0.06f) );
		yield return new WaitForSeconds(1.0f);
		TweenAnchorOffSet.Begin( this.gameObject, 0.3f, new Vector3(0f, 0.07f) );
		yield return new WaitForSeconds(0.4f);
		Destroy(this.gameObject);
	}
}
