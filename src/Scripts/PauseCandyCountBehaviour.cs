/*
 * Shows the collected candies out of three, such as "2/3", every frame.
 */
using UnityEngine;
using CandyMaze;

public class PauseCandyCountBehaviour : MonoBehaviour
{
		private UILabel label;

		void Awake ()
		{
				label = GetComponent<UILabel> ();
		}
	
		void Update ()
		{
				label.text = LevelManager.GetInstance ().CandyAmount + "/3";
		}
}
