/*
 * Forwards a click to MobUIRateManager.Rate.
 */
using MobUI.Manager;
using UnityEngine;

public class RateButtonBehaviour : MonoBehaviour {

    void OnClick()
    {
        MobUIRateManager.Rate();
    }
}
