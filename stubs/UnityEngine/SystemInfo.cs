// Stand-in for Unity's SystemInfo: plain values the host can set.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string graphicsDeviceName = "Stand-in GPU";
		public static string processorType = "Stand-in CPU";
		public static string operatingSystem = System.Environment.OSVersion.ToString();
		public static int systemMemorySize = 4096;
	}
}
