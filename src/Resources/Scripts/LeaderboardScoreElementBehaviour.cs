/*
 * Fills one leaderboard row: SetData shows a loading label, waits a frame, and asks BHCommunity
 * for the player's profile. It then writes the rank, name and score, showing "you" in green for
 * the current user, and downloads the avatar. If the profile request fails, the row destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using MobUI.Manager;
using MobUI.Manager.Data;

public class LeaderboardScoreElementBehaviour : MonoBehaviour
{
	public Shader shader;

	public IEnumerator SetData(MScoreInfo score)
	{
		string url = null;
		
		MobUIUser currentUser = null;

		transform.Find ("Name").GetComponent<UILabel> ().text = "loading".Localize ();

		yield return null;
		
		// Captured so that the callbacks can check whether this row still exists, since a Unity
		// object compares equal to null once it is destroyed.
		GameObject currentGameObject = gameObject;
		
		BHCommunity.Singleton.GetUserInfo (score.score.UID,
		(MobUIUser user) => {
			url = string.Empty;
			
			if (currentGameObject != null) {
				currentUser = user;
			}
		}, () => {
			url = string.Empty;
			
			if (currentGameObject != null) {
				url = string.Empty;
				
				Destroy (currentGameObject);
				
				currentGameObject.transform.parent.GetComponent<UIGrid> ().Reposition ();
			}
		});
		
		
		// Either callback sets url to an empty string, which ends this per-frame wait.
		while (url == null) {
			yield return null;
		}
		
		if (currentUser == null) {
			yield break;
		}
		
		string name = currentUser.DisplayName;
		
		transform.Find ("Rank").GetComponent<UILabel> ().text = score.score.Rank + ".";
		
		transform.Find ("Name").GetComponent<UILabel> ().text = name;
		
		transform.Find ("Score").GetComponent<UILabel> ().text = ((int)score.score.Score).ToString ();
		
		if (score.isCurrentUser) {
			transform.Find ("Name").GetComponent<UILabel> ().text = "you"; 
			transform.Find ("Name").GetComponent<UILabel> ().color = Color.green;
		}

		
		url = currentUser.ImageURL;
		
		if (!string.IsNullOrEmpty (url)) {
			WWW www = new WWW (url);
			www.threadPriority = ThreadPriority.High;
			yield return www;

			UITexture tex = transform.Find ("Photo").GetComponent<UITexture> ();
			tex.material = new Material (shader);
			tex.material.mainTexture = www.texture;
			tex.MakePixelPerfect ();
			tex.transform.localScale = new Vector3 (55, 55, 1);
		}
	}
}
