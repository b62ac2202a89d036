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
				
				var v1 = playButton.localPosition;
				var v2 = playButton.Find("OnFacebookLogin").transform.localPosition;
				playButton.localPosition = new Vector3(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z);

				var v3 = storeButton.localPosition;
				var v4 = storeButton.Find("OnFacebookLogin").transform.localPosition;
				storeButton.localPosition = new Vector3(v3.x + v4.x, v3.y + v4.y, v3.z + v4.z);
		}
}
