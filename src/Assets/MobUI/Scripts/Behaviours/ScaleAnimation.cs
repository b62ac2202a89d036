/*
 * Tweens the scale to one on Show and to near zero on Hide.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {
	public float Duration = 0.3f;
	
	void Show(){
		TweenScale.Begin(gameObject, Duration, Vector3.one);
	}
	
	void Hide(){
		TweenScale.Begin(gameObject, Duration, new Vector3(0.01f, 0.01f, 0.01f));
	}
}
