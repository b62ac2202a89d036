using UnityEngine;

/// <summary>
/// Writes color to the UISprite on this object every frame, overriding any other change to it.
/// </summary>
public class UIForceSpriteAlphaUpdateBehaviour : MonoBehaviour {
	UISprite sprite;
	public Color color = Color.white;
		
	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite>();	
	}
	
	// Update is called once per frame
	void Update () {
		sprite.color = color;
	}
}
