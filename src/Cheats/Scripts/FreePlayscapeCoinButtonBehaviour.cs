/*
 * Each click deposits 100 Playscape coins through the Playscape plugin.
 */
using UnityEngine;

public class FreePlayscapeCoinButtonBehaviour : MonoBehaviour
{

    public FreePlayscapeCoinButtonBehaviour() { }

    private void OnClick()
    {
        GALBENO.PlayscapePlugin.Singleton.DepositPlayscapeCoins(100);
    }
}
