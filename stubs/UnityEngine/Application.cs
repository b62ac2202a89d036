// Stand-in for Unity (UnityEngine): Application, Time, Input, GUI and GL.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		internal static string level = "";
		public static string loadedLevelName { get { return level; } }
		public static int loadedLevel { get { return Host.order.IndexOf(level); } }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static void LoadLevel(string name) { Engine.Load(name, false, null); }
		public static void LoadLevelAdditive(string name) { Engine.Load(name, true, null); }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			Engine.Load(levelName, false, op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(int index)
		{
			if (index >= 0 && index < Host.order.Count) return LoadLevelAsync(Host.order[index]);
			Debug.LogError("Level " + index + " can't be loaded: it is not registered");
			return null;
		}

		public static void OpenURL(string url)
		{
			Host.Urls.Add(url);
			Debug.Log("OpenURL: " + url);
		}
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static float realtimeSinceStartup { get; set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Clear() { deltaTime = time = realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void NextFrame()
		{
			down.Clear();
			up.Clear();
			foreach (var k in pressed) { down.Add(k); held.Add(k); }
			foreach (var k in released) if (held.Remove(k)) up.Add(k);
			pressed.Clear();
			released.Clear();
		}
		internal static void Clear() { NextFrame(); NextFrame(); held.Clear(); }
	}

	public static class GUI
	{
		internal static readonly HashSet<string> queued = new HashSet<string>();
		static readonly HashSet<string> pressed = new HashSet<string>();

		public static bool Button(Rect position, string text) { return pressed.Contains(text); }
		public static void Label(Rect position, string text) { }

		internal static void NextFrame()
		{
			pressed.Clear();
			pressed.UnionWith(queued);
			queued.Clear();
		}
	}

	public static class GL
	{
		public static void InvalidateState() { }
	}
}
