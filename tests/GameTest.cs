using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: the engine, the game's singletons and the plug-in stand-ins start afresh.
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		foreach (var t in typeof(BHAAPI).Assembly.GetTypes().Concat(typeof(GoogleIAB).Assembly.GetTypes()))
			foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!t.ContainsGenericParameters && !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsValueType
					&& (f.Name.IndexOf("singleton", StringComparison.OrdinalIgnoreCase) >= 0 || f.Name.IndexOf("instance", StringComparison.OrdinalIgnoreCase) >= 0
						|| typeof(Delegate).IsAssignableFrom(f.FieldType)))
					f.SetValue(null, null);
		GoogleIAB.Reset();
		MoPubAndroid.Reset();
		VungleAndroid.Reset();
		AdColony.Reset();
		FlurryAndroid.Reset();
		Playscape.Reset();
	}

	protected static MobUI.Manager.MobUILoadSaveManager Save { get { return MobUI.Manager.MobUILoadSaveManager.Singleton; } }

	// Destroys what the test left, so that nothing (such as a behaviour's thread) outlives it.
	public virtual void Dispose()
	{
		Host.Reset();
	}

	// Builds a scene the way Unity loads one: Awake runs once the whole hierarchy exists.
	protected static void LoadScene(string name, Action build)
	{
		Host.RegisterScene(name, build);
		Application.LoadLevel(name);
	}

	// The object at a path of names ("A/B/C"), made where missing, with these components added.
	protected static GameObject Make(string path, params Type[] components)
	{
		return Make(null, path, components);
	}

	protected static GameObject Make(GameObject parent, string path, params Type[] components)
	{
		Transform t = parent != null ? parent.transform : null;
		foreach (var name in path.Split('/'))
		{
			Transform next = t != null ? t.Find(name) : FindRoot(name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				next.parent = t;
			}
			t = next;
		}
		foreach (var c in components)
			t.gameObject.AddComponent(c);
		return t.gameObject;
	}

	static Transform FindRoot(string name)
	{
		var go = GameObject.Find("/" + name);
		return go != null ? go.transform : null;
	}

	protected static bool Click(GameObject go)
	{
		return NGUIHost.Click(go);
	}

	protected static bool Click(string path)
	{
		var go = GameObject.Find(path);
		Assert.True(go != null, "no active object at " + path);
		return NGUIHost.Click(go);
	}

	protected static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	protected static string Text(Component root, string path)
	{
		return root.transform.Find(path).GetComponent<UILabel>().text;
	}

	protected static void Escape()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Frames(1);
		Host.ReleaseKey(KeyCode.Escape);
		Host.Frames(2);
	}

	protected static string[] Errors()
	{
		return Host.Log.Where(l => l.StartsWith("Error: ")).ToArray();
	}
}
