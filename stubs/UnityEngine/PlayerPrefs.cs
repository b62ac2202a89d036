// Stand-in for Unity (UnityEngine): PlayerPrefs, kept in memory and in the json file at Host.PlayerPrefsPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		public static void Save()
		{
			string path = Host.PlayerPrefsPath;
			if (path == null) return;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		internal static void Load()
		{
			values = new Dictionary<string, string>();
			string path = Host.PlayerPrefsPath;
			if (path != null && File.Exists(path))
				values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? values;
		}
	}
}
