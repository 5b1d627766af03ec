// Stand-in for Unity's AnimationCurve: a value over time through keyframes; between two keys with
// flat tangents the value eases in and out (a cubic Hermite curve), before the first and after the
// last it holds.
namespace UnityEngine
{
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time > keys[i].time) continue;
				Keyframe a = keys[i - 1], b = keys[i];
				float s = (time - a.time) / (b.time - a.time);
				return a.value + (b.value - a.value) * s * s * (3f - 2f * s);
			}
			return keys[keys.Length - 1].value;
		}
	}
}
