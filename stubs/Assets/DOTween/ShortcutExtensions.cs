// Stand-in for DOTween's ShortcutExtensions (DG.Tweening): tweens of a Transform's position, angles
// and scale, and shakes that end where they began.
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Tweens a Transform's position, Euler angles or scale through DOTween.Run, with the transform
	/// as target; shakes add random offsets that fade to nothing and end at the start value. The
	/// snapping argument is ignored in this stub, unlike DOTween, which rounds the tweened values
	/// to whole numbers.
	/// </summary>
	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }
		internal static float Lerp(float a, float b, float p) { return a + (b - a) * p; }

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Run(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Run(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration, Lerp);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Run(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration, Lerp);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return DOTween.Run(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, (a, b, p) => {
				Vector3 turn = b - a;
				// Fast: each angle turns the short way round (at most 180 degrees).
				if (mode == RotateMode.Fast) turn = new Vector3(Shortest(turn.x), Shortest(turn.y), Shortest(turn.z));
				return a + turn * p;
			});
		}

		static float Shortest(float degrees) { return ((degrees % 360f) + 540f) % 360f - 180f; }

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Run(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(Vector3.one * endValue, duration);
		}

		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength)
		{
			return Shake(target, duration, strength, () => target.position, v => target.position = v);
		}

		public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength)
		{
			return Shake(target, duration, strength, () => target.eulerAngles, v => target.eulerAngles = v);
		}

		public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength)
		{
			return Shake(target, duration, strength, () => target.localScale, v => target.localScale = v);
		}

		/// <summary>Random offsets up to strength on each axis, fading out; at the end the value is
		/// what it was at the start.</summary>
		static Tweener Shake(Transform target, float duration, Vector3 strength, Core.DOGetter<Vector3> getter, Core.DOSetter<Vector3> setter)
		{
			return DOTween.Run(target, getter, setter, Vector3.zero, duration, (start, unused, p) => p >= 1f ? start : start + Vector3.Scale(strength, new Vector3(
				Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1f - p));
		}
	}
}
