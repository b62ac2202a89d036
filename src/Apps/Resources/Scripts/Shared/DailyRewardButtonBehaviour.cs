/*
 * On click, sends "GetRewardEvent" to the parent; a missing receiver raises no error.
 */
using UnityEngine;

public class DailyRewardButtonBehaviour : MonoBehaviour
{

    private void OnClick()
    {
        this.transform.parent.SendMessage("GetRewardEvent", SendMessageOptions.DontRequireReceiver);
    }

}
