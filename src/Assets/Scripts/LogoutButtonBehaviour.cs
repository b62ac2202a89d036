using UnityEngine;

//Behaviour of the logout button
public class LogoutButtonBehaviour : MonoBehaviour
{
	private void OnClick()
	{
	}
}
