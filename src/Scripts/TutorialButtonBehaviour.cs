/*
 * Closes the nearest parent panel on click, and resumes play first when ResumeGame is set.
 */
using UnityEngine;
using CandyMaze;

public class TutorialButtonBehaviour : MonoBehaviour
{
		private bool resumeGame = false;

		public bool ResumeGame {
				get{ return resumeGame;}
				set{ resumeGame = value;}
		}
	
		void OnClick ()
		{
				if(resumeGame)
				{
					LevelManager.GetInstance().IsPlaying = true;
					LevelManager.GetInstance().OnPauseStatus = false;
            	}
            
				NGUITools.FindInParents<UIPanel> (gameObject).gameObject.SetActiveRecursively (false);
		}
}
