/*
 * Lights a candy icon once the level's candy count reaches this icon's candyCount; for example,
 * icon 2 lights at two candies.
 */
using UnityEngine;
using CandyMaze;

public class CandyCountBehaviour : MonoBehaviour
{
		public int candyCount;
		private UISprite sprite;
	
		void Awake ()
		{
				sprite = transform.Find ("Foreground").GetComponent<UISprite> ();
		}

		void Update ()
		{
				sprite.enabled = candyCount <= LevelManager.GetInstance ().CandyAmount;
		}


}
