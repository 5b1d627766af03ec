// Stand-in for Unity's Time: game time advanced by the host's frames, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
		}
	}
}
