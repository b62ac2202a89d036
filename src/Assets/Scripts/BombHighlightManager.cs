/*
 * Shows a drag highlight while a bomb is dragged, and shows its right-position child only when the
 * drop spot is valid.
 */
using UnityEngine;

public class BombHighlightManager : MonoBehaviour {

    bool activeDrag = false;
    bool rightPosition = false;
    public GameObject rightPositionHolder;
	
    public void Update()
    {
        gameObject.SetActiveRecursively(activeDrag);
        if (activeDrag)
            rightPositionHolder.SetActiveRecursively(rightPosition);
    }

    public void SetDragActive(bool active)
    {
        activeDrag = active;
        // Update never runs on an inactive object, so switching it on has to happen here.
        if(active && !gameObject.active)
            gameObject.SetActiveRecursively(true);
    }

    public void SetRightPosition(bool active)
    {
        rightPosition = active;
    }
}
