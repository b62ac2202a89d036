// Stand-in for NGUI: NGUITools, NGUIMath, BetterList, and NGUIHost (the host's clicks, presses, drags and touches).
using UnityEngine;

public class BetterList<T>
{
	public T[] buffer;
	public int size;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public void Add (T item)
	{
		if (buffer == null || size == buffer.Length) System.Array.Resize(ref buffer, Mathf.Max(size * 2, 32));
		buffer[size++] = item;
	}
}

public static class NGUIMath
{
	public static Rect ConvertToPixels (Rect rect, int width, int height, bool round)
	{
		float x0 = rect.xMin * width, x1 = rect.xMax * width;
		float y0 = (1f - rect.yMax) * height, y1 = (1f - rect.yMin) * height;
		if (round) { x0 = Mathf.RoundToInt(x0); x1 = Mathf.RoundToInt(x1); y0 = Mathf.RoundToInt(y0); y1 = Mathf.RoundToInt(y1); }
		return new Rect(x0, y0, x1 - x0, y1 - y0);
	}
}

public static class NGUITools
{
	static AudioSource mSource;

	public static AudioSource PlaySound (AudioClip clip, float volume)
	{
		if (mSource == null) mSource = new GameObject("NGUI Sound").AddComponent<AudioSource>();
		if (clip != null && volume > 0.01f) mSource.PlayOneShot(clip, volume);
		return mSource;
	}

	public static void SetActive (GameObject go, bool state) { go.SetActiveRecursively(state); }

	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T AddWidget<T> (GameObject go) where T : UIWidget
	{
		GameObject child = new GameObject(typeof(T).Name);
		Transform t = child.transform;
		t.parent = go.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return child.AddComponent<T>();
	}

	public static string GetHierarchy (GameObject obj)
	{
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	public static void Destroy (Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}
}

public static class NGUIHost
{
	static bool Live (GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		return c == null || c.enabled;
	}

	public static bool Click (GameObject go)
	{
		if (!Live(go)) return false;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	public static void Press (GameObject go, bool pressed) { if (Live(go)) go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver); }

	public static void Hover (GameObject go, bool over) { if (Live(go)) go.SendMessage("OnHover", over, SendMessageOptions.DontRequireReceiver); }

	public static void Drag (GameObject go, Vector2 delta) { if (Live(go)) go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver); }

	public static void TouchAt (Vector3 worldPos) { UICamera.lastHit.point = worldPos; }
}
