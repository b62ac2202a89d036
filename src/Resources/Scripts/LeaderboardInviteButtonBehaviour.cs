/*
 * Clicking asks the BHCommunity singleton to start a friend invite.
 */
using UnityEngine;

public class LeaderboardInviteButtonBehaviour : MonoBehaviour {

    void OnClick()
    {
        BHCommunity.Singleton.InviteFriends();
    }

}
