// Stand-in for the Unity engine: Debug, written to standard error.
using System;

namespace UnityEngine
{
	public static partial class Debug
	{
		/// <summary>
		/// Always true here; Unity gives false in players that are not development builds.
		/// </summary>
		public static bool isDebugBuild => true;
		static void Write(string kind, object message) => Console.Error.WriteLine(kind + message);
		public static void Log(object message) => Write("", message);
		public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
		public static void LogWarning(object message) => Write("warning: ", message);
		public static void LogWarningFormat(string format, params object[] args) => Write("warning: ", string.Format(format, args));
		public static void LogError(object message) => Write("error: ", message);
		public static void LogErrorFormat(string format, params object[] args) => Write("error: ", string.Format(format, args));
		public static void LogException(Exception exception) => Write("exception: ", exception);
		public static void Break() { }
	}
}
