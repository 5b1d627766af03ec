// Stand-in for Unity's Random: a shared pseudo-random source for game code.
namespace UnityEngine {
	public static class Random {
		static readonly System.Random rng = new System.Random();

		// A float in 0..1, both ends included.
		public static float value { get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

		// A float between min and max, both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// An int from min up to but not including max; min when they are equal. If min > max the
		// result is in (max, min], as in Unity.
		public static int Range(int min, int max) {
			if (min < max) return rng.Next(min, max);
			if (min > max) return (int)(min - (long)(rng.NextDouble() * ((long)min - max)));
			return min;
		}
	}
}
