/*
 * A leaderboard row. Awake caches its labels and hides the avatar, and the setters fill the name,
 * level and rank. InnerSetPicture downloads an image into a new material.
 */
using UnityEngine;

public class BH03LeaderboardItemBehaviour : MonoBehaviour
{
		public Shader avatarShader;
		
		private UILabel nameLabel;
		private UILabel levelLabel;
		private UILabel rankLabel;
		private UITexture picture;
		
		void Awake ()
		{
				nameLabel = transform.FindChild ("Info/Name").GetComponent<UILabel> ();
				levelLabel = transform.FindChild ("Info/Level").GetComponent<UILabel> ();
				rankLabel = transform.FindChild ("Rank/Label").GetComponent<UILabel> ();

				picture = transform.FindChild ("Picture/Avatar").GetComponent<UITexture> ();
				// The avatar stays hidden until a download succeeds.
				picture.enabled = false;
		}
	
		public void SetName (string name)
		{
				nameLabel.text = name;
		}
	
		public void SetWorldLevel (int world, int level)
		{
				// World 2, level 5 shows as "Level 2.5".
				levelLabel.text = string.Format ("Level {0}.{1}", world, level);
		}
	
		public void SetRank (int rank)
		{
				// Renames the GameObject to the two-digit rank, so rank 7 becomes "07", while the
				// label shows "7".
				name = string.Format ("{0:00}", rank);
				rankLabel.text = rank.ToString ();
		}
	
		public void SetPicture (string facebookId) {
		}

		private System.Collections.IEnumerator InnerSetPicture (string url)
		{
				WWW www = new WWW (url);
				www.threadPriority = ThreadPriority.High;
				yield return www;

				if (www.error == null) {
				
						picture.enabled = true;
				
						Material mat = new Material (avatarShader);
						mat.mainTexture = www.texture;
				
						picture.material = mat;
						picture.MakePixelPerfect ();
						// Forces a 55 by 55 size after MakePixelPerfect, whatever the image size.
						picture.transform.localScale = new Vector3 (55.0f, 55.0f, 1f);
				}
		}
}
