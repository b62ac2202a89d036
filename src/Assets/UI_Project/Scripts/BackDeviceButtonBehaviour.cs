using UnityEngine;
using MobUI.Manager;

public class BackDeviceButtonBehaviour : MonoBehaviour {

	// The scene currently loaded
	public string Scene;
	public LevelManager levelMananger;

	void Awake(){
		// Needs an object named "GameBasics" carrying a LevelManager, otherwise this throws.
		levelMananger = GameObject.Find ("GameBasics").GetComponent<LevelManager>();
	}

	// Update is called once per frame
	void Update () {
		// GetKey stays true while Escape is held, so the guards wait for the saved victory and for
		// no load in progress.
		if (Input.GetKey (KeyCode.Escape) && levelMananger.victorySaved && !MobUIPopupManager.Singleton.Loading) {
			Application.LoadLevel (Scene);
		}
	}
}
