/*
 * The challenge popup. Awake titles it with the current level and hides it. LoadPictures downloads
 * the player and friend avatars in two parallel coroutines.
 */
using UnityEngine;
using System.Collections;
using CandyMaze;
using CandyMaze.Level;
using MobUI.Manager;

public class ChallengeControlBehaviour : MonoBehaviour
{
		public BH03SocialAvatar SocialAvatarPrefab;
		public Shader AvatarShader;

		void Awake ()
		{
				var title = transform.Find ("Title").GetComponent<UILabel>();
				title.text = "popup.game.challenge.title".Localize() + " " + MobUILoadSaveManager.Singleton.GetCurrentLevel();
				gameObject.SetActiveRecursively (false);
		}

		public void LoadPictures(string playerPictureURL, string friendPictureURL)
		{
				StartCoroutine(LoadPicture("Friends/PlayerAvatar", playerPictureURL));
				StartCoroutine(LoadPicture("Friends/FriendAvatar", friendPictureURL));
		}

		public IEnumerator LoadPicture(string avatarPath,string url)
		{
				var texture = transform.Find(avatarPath).GetComponent<UITexture>();
				// The avatar stays hidden during the download and remains hidden if the request
				// fails.
				texture.gameObject.SetActiveRecursively(false);
			
				var www = new WWW(url);
				www.threadPriority = ThreadPriority.High;
				yield return www;
				if (www.error != null)
				{
						yield break;
				}
			
				texture.gameObject.SetActiveRecursively(true);
				// Each load creates its own material, so the two avatars never share one texture.
				texture.material = new Material(AvatarShader);
				texture.material.mainTexture = www.texture;
				texture.MakePixelPerfect(); 
				// The scale is forced to 108 after MakePixelPerfect, so every avatar shows at the
				// same size whatever the image size.
				texture.transform.localScale = new Vector3(108.0f, 108.0f, 1.0f);
		}
}
