/*
 * Spins the object's local rotation about the z axis by a fixed angle, measured from the Euler
 * angles it had when Begin ran.
 */
using UnityEngine;

public class TweenRotationFrom : UITweener
{
	public Vector3 from;
	public float angle;
	
	Transform mTrans;
	
	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null) mTrans = transform;
			return mTrans;
		}
	}
	
	public Quaternion rotation
	{
		get
		{
			return cachedTransform.localRotation;
		}
		set
		{
			cachedTransform.localRotation = value;
		}
	}
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	
	protected override void OnUpdate (float factor, bool isFinished) {
				
		// Only z moves. At factor 0.5 with angle 90 and a starting z of 10, z becomes 55, while x
		// and y keep their start values.
		cachedTransform.localRotation = Quaternion.Euler(from.x, from.y, from.z + factor*angle);
		
	}
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenRotationFrom Begin (GameObject go, float duration, float angle)
	{
		TweenRotationFrom comp = UITweener.Begin<TweenRotationFrom>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.angle = angle;
		return comp;
	}
}
