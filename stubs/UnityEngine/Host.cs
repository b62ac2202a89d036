// Stand-in for Unity (UnityEngine): the host's side of the engine, for the example and the tests (not a Unity class).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> order = new List<string>();
		static string prefsPath;

		public static float DeltaTime = 1f / 30f;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Urls = new List<string>();
		public static bool QuitRequested;

		public static string PlayerPrefsPath
		{
			get { return prefsPath; }
			set { prefsPath = value; PlayerPrefs.Load(); }
		}

		public static void Reset()
		{
			Engine.Clear();
			Resources.Prefabs.Clear();
			scenes.Clear();
			order.Clear();
			Input.Clear();
			GUI.NextFrame();
			GUI.NextFrame();
			Time.Clear();
			Random.Reset();
			Application.level = "";
			DeltaTime = 1f / 30f;
			Log.Clear();
			Urls.Clear();
			QuitRequested = false;
			PlayerPrefsPath = null;
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) order.Add(name);
			scenes[name] = build;
		}

		public static void Frames(int n = 1) { for (int i = 0; i < n; i++) Engine.Frame(); }

		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
		public static void ReleaseKey(KeyCode key) { Input.released.Add(key); }
		public static void PressButton(string text) { GUI.queued.Add(text); }

		public static void Pause(bool paused) { Engine.Send("OnApplicationPause", paused, true); }
		public static void Focus(bool focused) { Engine.Send("OnApplicationFocus", focused, true); }
		public static void Quit() { Engine.Send("OnApplicationQuit", null, false); }

		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name) { template = true };
			Resources.Prefabs[name] = go;
			return go;
		}
	}
}
