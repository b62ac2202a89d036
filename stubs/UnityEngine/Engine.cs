// Stand-in for Unity (UnityEngine): the engine loop: lifecycle, messages, coroutines, destroys, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Action> loads = new List<Action>();
		static readonly Dictionary<(Type, string, Type, bool), MethodInfo> methods = new Dictionary<(Type, string, Type, bool), MethodInfo>();
		internal static int building;
		static bool inFrame;

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (var k in go.transform.kids.ToArray())
				foreach (var g in Tree(k.gameObject)) yield return g;
		}

		static MonoBehaviour[] Behaviours()
		{
			return all.ToArray().Where(g => g.Live).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray();
		}

		// Awake on activation (not while a hierarchy is being built), then OnEnable/OnDisable as the state changes.
		internal static void Sync(GameObject go)
		{
			if (building > 0 || !go.Live) return;
			foreach (var g in Tree(go).ToArray())
				foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray())
				{
					if (b.destroyed) continue;
					if (!b.awoken && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
					bool act = g.activeInHierarchy && !b.destroyed;
					if (!act) foreach (var c in routines) if (c.owner == b) c.done = true;
					bool on = act && b.awoken && b.enabled;
					if (on != b.isOn) { b.isOn = on; Call(b, on ? "OnEnable" : "OnDisable"); }
				}
		}

		internal static MethodInfo Method(Type type, string name, object arg, bool hasArg)
		{
			var key = (type, name, arg?.GetType(), hasArg);
			if (methods.TryGetValue(key, out var found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					var p = m.GetParameters();
					if (p.Length == 1 && hasArg && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) { found = m; break; }
					if (p.Length == 0) found = m;
				}
			return methods[key] = found;
		}

		// Calls a message on one behaviour; an exception is logged as Unity does, and an IEnumerator result runs as a coroutine.
		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
		{
			var m = Method(b.GetType(), name, arg, hasArg);
			if (m == null) return false;
			try
			{
				var r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException x) { LogException(x.InnerException); }
			return true;
		}

		static void LogException(Exception x) { Debug.LogError(x.GetType().FullName + ": " + x.Message + "\n" + x.StackTrace); }

		internal static void Send(string name, object arg, bool hasArg)
		{
			foreach (var b in Behaviours()) if (!b.destroyed && b.awoken && b.gameObject.activeInHierarchy) Call(b, name, arg, hasArg);
		}

		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e)
		{
			if (!b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = b };
			c.stack.Push(e);
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			while (!c.done)
			{
				if (c.owner.destroyed) { c.done = true; break; }
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { LogException(x); c.done = true; break; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				if (e.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
				c.wait = e.Current;
				if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.time >= c.until;
				case WWW w: return w.isDone;
				case AsyncOperation a: return a.isDone;
				case Coroutine k: return k.done;
				default: return true;
			}
		}

		internal static void Frame()
		{
			inFrame = true;
			try
			{
				Time.frameCount++;
				Time.deltaTime = Host.DeltaTime * Time.timeScale;
				Time.time += Time.deltaTime;
				Time.realtimeSinceStartup += Host.DeltaTime;
				Input.NextFrame();
				GUI.NextFrame();
				Flush(); // destroys asked between frames (e.g. in Awake of a loaded scene) are done before Start
				foreach (var b in Behaviours()) if (b.isOn && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
				foreach (var b in Behaviours()) if (b.isOn && b.started && !b.destroyed) Call(b, "Update");
				foreach (var c in routines.ToArray())
				{
					if (c.done || c.frame == Time.frameCount) continue;
					if (c.owner.destroyed) c.done = true;
					else if (Ready(c)) Step(c);
				}
				routines.RemoveAll(c => c.done);
				foreach (var a in all.ToArray().Where(g => g.Live && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Animation>())) a.Tick(Time.deltaTime);
				foreach (var b in Behaviours()) if (b.isOn && b.started && !b.destroyed) Call(b, "LateUpdate");
				foreach (var b in Behaviours()) if (b.isOn && b.started && !b.destroyed) Call(b, "OnGUI");
				Flush();
				while (loads.Count > 0) { var l = loads[0]; loads.RemoveAt(0); l(); Flush(); }
			}
			finally { inFrame = false; }
		}

		static void Flush()
		{
			while (doomed.Count > 0)
			{
				var o = doomed[0];
				doomed.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void Destroy(Object o)
		{
			if (o && !doomed.Contains(o)) doomed.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			if (o is GameObject g)
			{
				foreach (var c in g.comps.Skip(1).ToArray()) Kill(c);
				foreach (var k in g.transform.kids.ToArray()) DestroyNow(k.gameObject);
				g.transform.par?.kids.Remove(g.transform);
				all.Remove(g);
				g.transform.destroyed = g.destroyed = true;
			}
			else if (o is Component c) { Kill(c); c.gameObject.comps.Remove(c); }
			else o.destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
				foreach (var r in routines) if (r.owner == b) r.done = true;
			}
			c.destroyed = true;
		}

		internal static void Load(string name, bool additive, AsyncOperation op)
		{
			Action load = () =>
			{
				if (!additive)
				{
					foreach (var g in all.ToArray()) if (g.Live && g.transform.par == null && !g.keep) DestroyNow(g);
					Application.level = name;
				}
				Host.scenes.TryGetValue(name ?? "", out var build);
				if (build == null) Debug.Log("Scene '" + name + "' is not registered with Host.RegisterScene: it loads empty.");
				building++;
				try { build?.Invoke(); }
				finally { building--; }
				foreach (var g in all.ToArray()) if (g.transform.par == null) Sync(g);
				if (op != null) op.isDone = true;
			};
			if (inFrame) loads.Add(load); else load();
		}

		internal static void Clear()
		{
			foreach (var g in all.ToArray()) if (g.transform.par == null) DestroyNow(g);
			all.Clear();
			routines.Clear();
			doomed.Clear();
			loads.Clear();
			building = 0;
		}
	}
}
