// Stand-in for Unity's Input: the keys, mouse buttons, pointer, axes and typed text that the host
// sets for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> releaseAfterFrame = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string typed = "";

		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get; private set; }
		public static bool anyKeyDown { get { return pressed.Count > 0; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		/// <summary>True in the frame after the button was let go.</summary>
		public static bool GetMouseButtonUp(int button) { return released.Contains(KeyCode.Mouse0 + button); }

		/// <summary>An axis the host set (Mouse X, Mouse Y), else 0.</summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		internal static void BeginFrame()
		{
			inputString = typed;
			typed = "";
		}

		internal static void EndFrame()
		{
			pressed.Clear();
			released.Clear();
			foreach (KeyCode k in releaseAfterFrame) released.Add(k);
			foreach (KeyCode k in releaseAfterFrame) held.Remove(k);
			releaseAfterFrame.Clear();
			inputString = "";
		}

		internal static void Reset()
		{
			held.Clear(); pressed.Clear(); releaseAfterFrame.Clear(); released.Clear(); axes.Clear();
			typed = "";
			inputString = "";
			mousePosition = Vector3.zero;
		}
	}
}
