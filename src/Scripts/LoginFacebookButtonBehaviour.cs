using UnityEngine;
using MobUI.Manager;

/// <summary>
/// A button behaviour whose click handler has an empty body.
/// </summary>
public class LoginFacebookButtonBehaviour : MonoBehaviour {
	void OnClick()
	{
	}
}
