using UnityEngine;

public class GameStartBehaviour : MonoBehaviour {

	void Awake()
	{
		// the first scene loads again later: set the plug-ins up once
		if (FindObjectsOfType(typeof(GoogleIABManager)).Length == 0)
			BHAAPI.Singleton.Initialize();
	}

}
