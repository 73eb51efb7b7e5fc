// Stand-in for UnityEngine.Debug: Log and LogError print to the console; drawing does nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		// Every line logged since the start or the last PlayerLoop.Reset (not part of Unity's API).
		public static readonly List<string> lines = new List<string>();
		/// <summary>
		/// Always true here; Unity reports true only in the editor and development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			lines.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
		/// <summary>
		/// Does nothing; Unity pauses the editor.
		/// </summary>
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
