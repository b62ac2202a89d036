// Stand-in for Unity (UnityEngine): Resources and TextAsset, reading the json/txt files copied beside the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }
		internal TextAsset(string file) { text = File.ReadAllText(file); name = Path.GetFileNameWithoutExtension(file); }
	}

	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object prefab;
			if (Prefabs.TryGetValue(path, out prefab) && prefab) return prefab;
			foreach (string ext in new[] { ".json", ".txt" })
			{
				string file = Path.Combine(Root, path + ext);
				if (File.Exists(file)) return new TextAsset(file);
			}
			return null;
		}

		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
				.Where(f => f.EndsWith(".json") || f.EndsWith(".txt"))
				.OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (Object)new TextAsset(f)).ToArray();
		}

		public static void UnloadUnusedAssets() { }
	}
}
