/*
 * Starts Target and its children inactive, then activates or deactivates them on Show and Hide
 * messages.
 */
using UnityEngine;

public class EnableAnimation : MonoBehaviour {
	public GameObject Target;
	
	void Awake(){
		Hide ();
	}
	
	void Show(){
		Target.SetActiveRecursively(true);
	}
	
	void Hide(){
		Target.SetActiveRecursively(false);
	}
}
