/*
 * After a Facebook login, hides the Facebook button and moves the play and store buttons by
 * offsets stored in child objects.
 */
using UnityEngine;

public class BH03MenuBehaviour : MonoBehaviour
{
		void Awake()
		{

		}

		private void OnFacebookLogin()
		{
				Debug.Log("Logged");

				var facebookButton = transform.Find("FacebookButton");
				var playButton     = transform.Find("PlayButton");
				var storeButton    = transform.Find("StoreButton");

				facebookButton.gameObject.SetActiveRecursively(false);
				
				var playPosition = playButton.localPosition;
				// Each button's child named OnFacebookLogin holds the shift; a button at
				// (0,-100,0) with an offset of (0,60,0) ends at (0,-40,0).
				var playOffset = playButton.Find("OnFacebookLogin").transform.localPosition;
				playButton.localPosition = new Vector3(playPosition.x + playOffset.x, playPosition.y + playOffset.y, playPosition.z + playOffset.z);

				var storePosition = storeButton.localPosition;
				var storeOffset = storeButton.Find("OnFacebookLogin").transform.localPosition;
				storeButton.localPosition = new Vector3(storePosition.x + storeOffset.x, storePosition.y + storeOffset.y, storePosition.z + storeOffset.z);
		}
}
