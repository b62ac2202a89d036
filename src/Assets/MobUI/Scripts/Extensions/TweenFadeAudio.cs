/*
 * Fades the volume of the object's AudioSource from its level when Begin runs to a target level
 * over the given duration.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Slider")]
public class TweenFadeAudio : UITweener
{
	public float from;
	public float to;
	
	AudioSource mAudio;
	
	public AudioSource cachedAudio
	{
		get
		{
			if(mAudio == null){
				mAudio = audio;
			}
			return mAudio;
		}
	}
	
	
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { cachedAudio.volume = from * (1f - factor) + to * factor; }
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenFadeAudio Begin (GameObject go, float to, float duration)
	{
		// Unlike the other tweens here, Begin takes the target volume before the duration, and the
		// start volume is read from the AudioSource at call time.
		TweenFadeAudio comp = UITweener.Begin<TweenFadeAudio>(go, duration);
		comp.from = comp.cachedAudio.volume;
		comp.to = to;
		return comp;
	}
}
