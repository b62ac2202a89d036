using UnityEngine;

/// <summary>
/// Writes color to the UILabel on this object every frame, overriding any other change to it.
/// </summary>
public class UIForceLabelAlphaUpdateBehaviour : MonoBehaviour {
	public Color color;
	UILabel label;
	
	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel>();	
	}
	
	// Update is called once per frame
	void Update () {
		label.color = color;
	
	}
}
