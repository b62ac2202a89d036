// Stand-in for Unity (UnityEngine): Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public bool active { get { return go.active; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; Engine.Sync(go); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, isOn;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.Method(GetType(), methodName, null, false);
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopAllCoroutines()
		{
			foreach (var c in Engine.routines) if (c.owner == this) c.done = true;
		}
	}

	public class Transform : Component
	{
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Div(float a, float b) { return b == 0f ? a : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		internal Transform root { get { return par == null ? this : par.root; } }
		internal Vector3 lossyScale { get { return par == null ? localScale : Mul(par.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return par == null ? localPosition : par.position + Mul(par.lossyScale, localPosition); }
			set { localPosition = par == null ? value : Div(value - par.position, par.lossyScale); }
		}

		public Transform parent
		{
			get { return par; }
			set
			{
				if ((object)value == par) return;
				var pos = position;
				var scale = lossyScale;
				if (par != null) par.kids.Remove(this);
				par = value;
				if (value != null) value.kids.Add(this);
				position = pos;
				localScale = value == null ? scale : Div(scale, value.lossyScale);
				Engine.Sync(go);
			}
		}

		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				if (t == null) return null;
				t = part == ".." ? t.par : part == "" ? t : t.kids.FirstOrDefault(k => k.name == part);
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public Transform GetChild(int index) { return kids[index]; }
		public int childCount { get { return kids.Count; } }
		public int GetChildCount() { return kids.Count; }
		public Vector3 InverseTransformPoint(Vector3 position) { return Div(position - this.position, lossyScale); }
	}
}
