/*
 * On click, opens the more-games view, ignoring clicks within two seconds of the last accepted
 * one.
 */
using System;
using UnityEngine;

public class ExitButton : MonoBehaviour
{
    private System.DateTime lastClick = System.DateTime.MinValue;

    void OnClick()
    {
        if ((System.DateTime.Now - lastClick).TotalSeconds > 2)
        {
            BHCommunity.Singleton.ShowMoreGames();
            lastClick = System.DateTime.Now;
        }
    }

}
