// Stand-in for Unity's Debug: logs go to standard output as "[frame] text" (and to Host.Output for tests);
// drawing calls do nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Host.WriteLine(Str(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Host.WriteLine("Warning: " + Str(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Host.WriteLine("Error: " + Str(message)); }
		public static void LogError(object message, Object context) { LogError(message); }

		static string Str(object o)
		{
			if (o == null) return "Null";
			if (o is Object u && !u) return "null";
			return Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
