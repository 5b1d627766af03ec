// Stand-in for Unity's Mathf: float math helpers and constants.
using System;

namespace UnityEngine {
	/// <summary>
	/// Far fewer members than Unity's Mathf: no Lerp, Sqrt, Floor, Epsilon and so on.
	/// </summary>
	public struct Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI * 2f / 360f;
		public const float Rad2Deg = 1f / Deg2Rad;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max) {
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}

		public static float Clamp01(float value) {
			if (value < 0f) return 0f;
			if (value > 1f) return 1f;
			return value;
		}

		// Like Unity (System.Math.Round), halves round to the even neighbour: 2.5 -> 2, 3.5 -> 4.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}
}
