// Stand-in for Unity (UnityEngine): Debug, writing to the console and to Host.Log.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }

		static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			Console.Out.WriteLine(line);
			Host.Log.Add(line);
		}
	}
}
