using UnityEngine;

/// <summary>
/// Tween the anchors of the object that has a UIAnchor component attach
/// WARNING: Be sure to set the relative value of all anchors.
/// </summary>

[AddComponentMenu("NGUI/Tween/AnchorOffSet")]
public class TweenAnchorOffSet : UITweener
{
	public Vector2 from;
	public Vector2 to;
	
	//Para guardar la referencia el Anchor
	UIAnchor mAnchor;
	
	public UIAnchor cachedAnchor
	{
		get
		{
			if (mAnchor == null)
				mAnchor = GetComponent<UIAnchor>();
			return mAnchor;
		}
	}
	
	/// <summary>
	/// Exposed as a Vector3 while relativeOffset is a Vector2, so z reads as zero and is dropped on
	/// write.
	/// </summary>
	public Vector3 position
	{
		get
		{
			return cachedAnchor.relativeOffset;
		}
		set
		{
			cachedAnchor.relativeOffset = value;
		}
	}
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	
	protected override void OnUpdate (float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenAnchorOffSet Begin (GameObject go, float duration, Vector2 pos) 
	{
		TweenAnchorOffSet comp = UITweener.Begin<TweenAnchorOffSet>(go, duration);
		// The tween starts from the current offset, so place the anchor at its start point before
		// calling Begin.
		comp.from = comp.GetComponent<UIAnchor>().relativeOffset;
		comp.to = pos;
		return comp;
	}
}
