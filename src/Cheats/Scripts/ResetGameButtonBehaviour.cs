/*
 * Each click deletes every key stored in Unity's PlayerPrefs.
 */
using UnityEngine;

public class ResetGameButtonBehaviour : MonoBehaviour
{

    public ResetGameButtonBehaviour() { }

    private void OnClick()
    {
        PlayerPrefs.DeleteAll();
    }
}
