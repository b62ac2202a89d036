/*
 * Initializes BHAAPI on Awake and draws a "Show" button that opens the more-games view.
 */
using UnityEngine;

public class DebugCommunityBehaviour : MonoBehaviour
{

    private void Awake()
    {
        BHAAPI.Singleton.Initialize();
    }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(10f, 10f, 50f, 50f), "Show"))
        {
            BHCommunity.Singleton.ShowMoreGames();
        }
    }

}
