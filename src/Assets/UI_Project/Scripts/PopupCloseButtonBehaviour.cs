/*
 * On click, destroys the parent object, which closes the whole popup.
 */
using UnityEngine;

public class PopupCloseButtonBehaviour : MonoBehaviour {

    void OnClick()
    { 
        Destroy(this.transform.parent.gameObject);
    }
}
