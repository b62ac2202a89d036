/*
 * Logs a "MoreGames" analytics event and opens the more-games view on click, skipping clicks
 * within two seconds of the last accepted one.
 */
using System;
using UnityEngine;

public class MoreGamesButtonBehavior : MonoBehaviour
{
    private System.DateTime lastClick = System.DateTime.MinValue;

    void OnClick()
    {
        if ((System.DateTime.Now - lastClick).TotalSeconds > 2)
        {
            GALBENO.PlayscapePlugin.Singleton.Analytics("MoreGames");
            BHCommunity.Singleton.ShowMoreGames();
            lastClick = System.DateTime.Now;
        }
    }
}
