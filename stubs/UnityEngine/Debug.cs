// Stand-in for Unity's Debug: the log goes to the host's log list (Host.Log), not to the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();

		/// <summary>
		/// Always false in this stub; Unity gives true in the editor and development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { lines.Add("" + message); }
		public static void LogWarning(object message) { lines.Add("Warning: " + message); }
		public static void LogError(object message) { lines.Add("Error: " + message); }
		public static void LogException(System.Exception exception)
		{
			lines.Add("Exception: " + exception);
			if (Host.Echo) System.Console.Error.WriteLine(exception);
		}
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
