/*
 * A button handler whose OnClick body is empty, so clicks change nothing.
 */
using UnityEngine;

public class LoginButtonBehaviour : MonoBehaviour
{
    public LoginButtonBehaviour() { }

    private void OnClick()
    {
    }
}
