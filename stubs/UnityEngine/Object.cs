// Stand-in for Unity (UnityEngine): Object, with Unity null, Destroy, Find and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : objName; }
			set { if (this is Component c) c.gameObject.name = value; else objName = value; }
		}

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && destroyed; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target is Component c ? c.gameObject : target as GameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.all.Where(g => g.Live && g.activeInHierarchy)
				.SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.comps.Where(type.IsInstanceOfType).ToArray()).ToArray();
			var arr = Array.CreateInstance(type, found.Length);
			Array.Copy(found, arr, found.Length);
			return (Object[])arr;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object orig, Vector3? pos, Quaternion? rot)
		{
			if (!orig) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = orig as GameObject ?? (orig as Component)?.gameObject;
			if (src == null) return (Object)orig.MemberwiseClone();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			Engine.building++;
			try
			{
				copy = CopyTree(src, map);
				copy.name = src.name + "(Clone)";
				foreach (var kv in map.ToArray())
					if (kv.Key is Component c && !(c is Transform))
					{
						CopyFields(c, kv.Value, c.GetType(), map, 0);
						if (c is Behaviour b) ((Behaviour)kv.Value).on = b.on;
					}
			}
			finally { Engine.building--; }
			var t = copy.transform;
			t.localPosition = pos ?? src.transform.position;
			t.localRotation = rot ?? src.transform.localRotation;
			Engine.Sync(copy);
			return orig is Component ? map[orig] : copy;
		}

		static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, activeSelf = s.activeSelf };
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localRotation = s.transform.localRotation;
			g.transform.localScale = s.transform.localScale;
			foreach (var c in s.comps.Skip(1)) map[c] = g.Attach(c.GetType());
			foreach (var k in s.transform.kids)
			{
				var kt = CopyTree(k.gameObject, map).transform;
				kt.par = g.transform;
				g.transform.kids.Add(kt);
			}
			return g;
		}

		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static void CopyFields(object from, object to, Type t, Dictionary<Object, Object> map, int depth)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(Fields))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (engine || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType)))
						f.SetValue(to, Dup(f.GetValue(from), f.FieldType, map, depth));
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			return (t.IsValueType || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false)) && t.Namespace?.StartsWith("System") != true;
		}

		static object Dup(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var e = a.GetType().GetElementType();
				var n = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Dup(a.GetValue(i), e, map, depth), i);
				return n;
			}
			var vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(vt);
				foreach (var x in (IList)v) n.Add(Dup(x, vt.GetGenericArguments()[0], map, depth));
				return n;
			}
			if (!Serialized(vt)) return v;
			if (depth >= 7) return null;
			var c = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
			CopyFields(v, c, vt, map, depth + 1);
			return c;
		}
	}
}
