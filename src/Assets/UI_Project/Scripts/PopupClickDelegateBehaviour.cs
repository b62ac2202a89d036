/*
 * On click, passes this object to the optional delegate, then destroys the parent, closing the
 * popup whatever the delegate did.
 */
using UnityEngine;

public class PopupClickDelegateBehaviour : MonoBehaviour
{

    private ClickDelegate clickDelegate;
    public ClickDelegate ClickDelegate { get { return this.clickDelegate; } set { this.clickDelegate = value; } }

    void OnClick()
    {
        if (clickDelegate != null)
        {
            ClickDelegate(this.gameObject);
        }
        Destroy(this.gameObject.transform.parent.gameObject);
    }
}
