// Stand-in for Unity (UnityEngine): GameObject, its components, activity and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool keep, template;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Engine.all.Add(this);
			Attach(typeof(Transform));
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		internal bool Live { get { return !destroyed && !transform.root.gameObject.template; } }

		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.par == null || transform.par.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Engine.Sync(this);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (var g in Engine.Tree(this)) g.activeSelf = state;
			Engine.Sync(this);
		}

		internal Component Attach(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			return c;
		}
		public Component AddComponent(Type componentType)
		{
			var c = Attach(componentType);
			Engine.Sync(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default(T); }
		public T GetComponentInChildren<T>()
		{
			foreach (var g in Engine.Tree(this)) if (g.activeInHierarchy) foreach (var c in g.comps) if (c is T t) return t;
			return default(T);
		}
		public T[] GetComponentsInChildren<T>()
		{
			return Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }
		public void BroadcastMessage(string methodName) { Broadcast(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Broadcast(methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object parameter) { Broadcast(methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Broadcast(methodName, parameter, true, options); }

		bool Deliver(string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (var b in comps.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed && Engine.Call(b, name, arg, hasArg)) any = true;
			return any;
		}
		void Send(string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (!Deliver(name, arg, hasArg) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		void Broadcast(string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			foreach (var g in Engine.Tree(this).ToArray())
				if (g.activeInHierarchy && g.Deliver(name, arg, hasArg)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			var path = name.TrimStart('/').Split('/');
			foreach (var g in Engine.all.ToArray())
			{
				if (!g.Live || !g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
				var t = g.transform;
				int i = path.Length - 2;
				for (; i >= 0 && t.par != null && t.par.name == path[i]; i--) t = t.par;
				if (i < 0 && (!name.Contains('/') || name[0] != '/' || t.par == null)) return g;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.all.FirstOrDefault(g => g.Live && g.activeInHierarchy && g.tag == tag);
		}
	}
}
