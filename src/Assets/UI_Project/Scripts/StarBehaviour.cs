using UnityEngine;
using System.Collections;
using MobUI.Manager;

public class StarBehaviour : MonoBehaviour {

	// Start star level
	public int starNumber;

	private UISprite starSprite;

	/// <summary>
	/// Hidden in Awake so no star shows before its delay. Needs a child "Star" and a grandchild
	/// "StarEffect" with a particle system.
	/// </summary>
	void Awake() {
		// Find the child 'star'
		starSprite = transform.FindChild("Star").GetComponent<UISprite>();
		starSprite.enabled = false;
	}

	// Use this for initialization
	IEnumerator Start () {
		// If the star was gained, animate it!
		if (starNumber <= MobUILoadSaveManager.Singleton.GetTempElement<int>("candy")) {
			// Staggered by star: star 2 appears after 1 s.
			yield return new WaitForSeconds(starNumber * 0.5f);
			starSprite.enabled = true;
			starSprite.color = new Color(1,1,1,0);
			TweenColor.Begin(starSprite.gameObject, 0.25f, Color.white);
			starSprite.transform.FindChild("StarEffect").particleSystem.Play();
		}
	}
}
