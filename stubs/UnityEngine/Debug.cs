// Stand-in for the Unity engine: UnityEngine.Debug (lines go to the console and to Host.Logs).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Host.Write("[Log] " + Text(message)); }
		public static void LogWarning(object message) { Host.Write("[Warning] " + Text(message)); }
		public static void LogError(object message) { Host.Write("[Error] " + Text(message)); }
		public static void LogException(Exception exception) { Host.Write("[Exception] " + exception); }
	}
}
