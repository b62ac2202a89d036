using UnityEngine;
using System.Collections;
using MobUI.Manager;

public class CoinBehavior : MonoBehaviour {

	// What star does this behaviour apply to?
	public LevelStarControl lsc;
	public int starNumber;

	private UISprite coinSprite;

	void Awake() {
		
	}
	// Use this for initialization
	IEnumerator Start () {
		// Stars earned on an earlier attempt hide their coin, so only newly earned stars animate.
		if (lsc.starOnInit >= starNumber) {
			gameObject.SetActive(false);
		} else {
			// Find the child 'coin'
			coinSprite = transform.FindChild("coin").GetComponent<UISprite>();
			coinSprite.enabled = false;
		}

		// If the star was gained, animate it!
		if (coinSprite != null && starNumber <= MobUILoadSaveManager.Singleton.GetTempElement<int>("candy")) {
			// Staggered by star: star 1 appears after 0.5 s, star 3 after 1.5 s.
			yield return new WaitForSeconds(starNumber * 0.5f);
			coinSprite.enabled = true;
			// Starts fully transparent so the 0.25 s tween fades it in.
			coinSprite.color = new Color(1,1,1,0);
			TweenColor.Begin(coinSprite.gameObject, 0.25f, Color.white);
		}
	}
}
