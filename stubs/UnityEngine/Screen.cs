// Stand-in for Unity's Screen: the window's size and modes, plain values the host can set.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool fullScreen = true;
		public static bool lockCursor;
		public static Resolution[] resolutions { get; internal set; }

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// In this stub the new size takes effect at once, unlike Unity, where the switch
			// happens when the current frame ends.
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			width = 1024;
			height = 768;
			fullScreen = true;
			lockCursor = false;
			resolutions = new[] {
				new Resolution { width = 800, height = 600, refreshRate = 60 },
				new Resolution { width = 1024, height = 768, refreshRate = 60 },
				new Resolution { width = 1280, height = 800, refreshRate = 60 },
				new Resolution { width = 1280, height = 1024, refreshRate = 60 },
				new Resolution { width = 1920, height = 1080, refreshRate = 60 },
			};
		}
	}
}
