// Stand-in for Unity's Application: level loading, quitting and opening URLs, which reach the host.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>The folder of the program's data; the data files are copied beside the program.</summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static int loadedLevel { get { return World.loadedLevel; } }
		public static string loadedLevelName { get { return World.loadedLevelName; } }

		/// <summary>Loads at the end of the frame, as the player does.</summary>
		public static void LoadLevel(string name) { World.pendingLoad = name; }
		public static void LoadLevel(int index) { World.pendingLoad = index; }

		public static void Quit() { Host.Quit(); }
		public static void OpenURL(string url) { Host.Print("Open URL: " + url); }
	}
}
