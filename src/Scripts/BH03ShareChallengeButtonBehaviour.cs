/*
 * A click only logs a message; Callback shows the victory screen.
 */
using UnityEngine;
using MobUI.Manager;

public class BH03ShareChallengeButtonBehaviour : MonoBehaviour
{
		void OnClick ()
		{
				Debug.Log ("Clicked button");
		}
		
		void Callback ()
		{
				LevelManager.GetInstance ().ShowVictory ();
		}

}
