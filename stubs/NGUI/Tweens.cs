// Stand-in for NGUI: tweens run over frames in real time (Host.DeltaTime, like NGUI ignoring Time.timeScale).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mElapsed;

	protected abstract void OnUpdate (float factor, bool isFinished);

	protected void Update ()
	{
		mElapsed += Host.DeltaTime;
		bool done = duration <= 0f || mElapsed >= duration;
		OnUpdate(done ? 1f : mElapsed / duration, done);
		if (!done) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public static T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mElapsed = 0f;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	protected void AtOnce ()
	{
		if (duration <= 0f) { OnUpdate(1f, true); enabled = false; }
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate (float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		comp.AtOnce();
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate (float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.transform.localScale;
		comp.to = scale;
		comp.AtOnce();
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		Vector3 v = from * (1f - factor) + to * factor;
		transform.localRotation = Quaternion.Euler(v.x, v.y, v.z);
	}

	public static TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.transform.localRotation.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.AtOnce();
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	UIWidget mWidget;

	UIWidget widget { get { if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>(); return mWidget; } }

	protected override void OnUpdate (float factor, bool isFinished) { if (widget != null) widget.color = from * (1f - factor) + to * factor; }

	public static TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.widget != null ? comp.widget.color : Color.black;
		comp.to = color;
		comp.AtOnce();
		return comp;
	}
}
