using UnityEngine;
using MobUI.Manager;

/// <summary>
/// Serializable so each world's begin and end materials can be set in the inspector.
/// </summary>
[System.Serializable]
/**
 * Classe para armazenar as texturas de inicio e fim a serem aplicadas no
 * background. As texturas são armazenadas por mundo.
 */
public class CutSceneWorld {
	public Material Begin;
	public Material End;
}

public class CutsceneControlBehaviour : MonoBehaviour 
{
		public CutSceneWorld[] CutScene;

	
		void Awake ()
		{	
				// CutsceneButtonBehaviour clears this flag when the cutscene is left.
				MobUILoadSaveManager.Singleton.SetTempElement ("hasCutSceneActived", true);
				int world = MobUILoadSaveManager.Singleton.GetCurrentWorld ();
				int level = MobUILoadSaveManager.Singleton.GetCurrentLevel ();
				GameObject image = transform.Find ("Image").gameObject;
				// Level 0 shows the world's opening image and any other level shows its closing
				// one. CutScene is indexed by the world value directly.
				if (level == 0) {
						image.GetComponent<UITexture> ().material = CutScene [world].Begin;
				} else {
						image.GetComponent<UITexture> ().material = CutScene [world].End;
				}
		}
}
