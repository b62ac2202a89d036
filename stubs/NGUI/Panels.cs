// Stand-in for NGUI: panels, grid, anchor, camera, dragging, slider and sprite animation (state and layout only).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;

	// NGUI's panels redraw here; popups broadcast it to refresh at once
	protected void LateUpdate () { }
}

public class UIRoot : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
	public Vector2 relativeOffset;
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	protected void Start () { Reposition(); }

	protected void Update ()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition ()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public bool repositionClipping;
	public Vector3 currentMomentum;
	bool mPressed;

	public void ResetPosition ()
	{
		currentMomentum = Vector3.zero;
		SpringPanel.Move(gameObject, new Vector3(0f, 0f, transform.localPosition.z));
	}

	public void Press (bool pressed)
	{
		if (!enabled) return;
		mPressed = pressed;
		if (pressed) currentMomentum = Vector3.zero;
	}

	public void Drag (Vector2 delta)
	{
		if (!enabled) return;
		currentMomentum = new Vector3(delta.x, delta.y, 0f) * 0.01f;
		SpringPanel.Move(gameObject, transform.localPosition + new Vector3(delta.x, delta.y, 0f));
	}

	protected void LateUpdate ()
	{
		if (repositionClipping) { repositionClipping = false; ResetPosition(); }
		if (!mPressed) currentMomentum = Vector3.zero;
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	UIDraggablePanel mPanel;

	public UIDraggablePanel draggablePanel
	{
		get { if (mPanel == null) mPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject); return mPanel; }
		set { mPanel = value; }
	}

	void OnPress (bool pressed) { if (draggablePanel != null) draggablePanel.Press(pressed); }

	void OnDrag (Vector2 delta) { if (draggablePanel != null) draggablePanel.Drag(delta); }
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	protected void Update ()
	{
		Vector3 p = transform.localPosition;
		Vector3 next = p + (target - p) * (1f - (float)System.Math.Exp(-strength * Host.DeltaTime));
		if ((next - target).magnitude < 0.01f) { next = target; enabled = false; }
		Move(gameObject, next);
	}

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	// moves a panel, shifting its clip range the other way so the clipped area stays put
	internal static void Move (GameObject go, Vector3 pos)
	{
		Transform t = go.transform;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector3 d = pos - t.localPosition;
			Vector4 c = panel.clipRange;
			panel.clipRange = new Vector4(c.x - d.x, c.y - d.y, c.z, c.w);
		}
		t.localPosition = pos;
	}
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue { get { return mValue; } set { mValue = System.Math.Clamp(value, 0f, 1f); } }
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	// blank art: stands for the number of atlas sprites the animation runs through
	public int frames = 8;
	float mDelta;
	int mIndex;
	bool mActive = true;

	public bool isPlaying { get { return mActive; } }

	protected void Update ()
	{
		if (!mActive || frames < 2 || framesPerSecond <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= frames) { mIndex = 0; mActive = loop; }
		}
	}
}
