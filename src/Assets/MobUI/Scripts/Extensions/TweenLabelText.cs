using UnityEngine;

/// <summary>
/// Tween the number shown by the label.
/// </summary>

[AddComponentMenu("NGUI/Tween/LabelText")]
public class TweenLabelText : UITweener
{
	public int from;
	public int to;
	
	public string format;
	
	UILabel mLabel;
	
	public UILabel cachedLabel
	{
		get
		{
			if(mLabel == null){
				mLabel = GetComponent<UILabel>();
			}
			return mLabel;
		}
	}
	
	public float velocity;
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) {
	
		// The value is cut toward zero by the cast. The format needs a {0} placeholder.
		cachedLabel.text = string.Format(format,(int) (from * (1f - factor) + to * factor));
	}
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenLabelText Begin (GameObject go, string format, int from, int to, float minVelocity, float minDuration)
	{
		// For example, counting 0 to 500 at 100 per second gives 5 seconds, which minDuration 2
		// caps to 2.
		float duration = Mathf.Min((to-from)/minVelocity, minDuration);
		
		TweenLabelText comp = UITweener.Begin<TweenLabelText>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.format = format;
		return comp;
	}
}
