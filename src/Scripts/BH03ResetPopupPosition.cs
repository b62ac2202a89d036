/*
 * Centers the object in x and y, keeps its z, then removes this component.
 */
using UnityEngine;

public class BH03ResetPopupPosition : MonoBehaviour {
	void Awake () {
		var position = transform.localPosition;
		position.x = position.y = 0;
		transform.localPosition = position;
		Destroy(this);
	}
}
