/*
 * On Awake, activates this object and all of its children.
 */
using UnityEngine;

public class CheatsEditorBehaviour : MonoBehaviour
{
    public CheatsEditorBehaviour()
    {
    }

    private void Awake()
    {
        base.gameObject.SetActiveRecursively(true);
    }
}
