// Stand-in for DOTween's DOTween class (DG.Tweening): starts tweens and keeps the running ones, which
// a DOTweenComponent moves on each frame in scaled game time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();
		static DOTweenComponent driver;

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Run(null, getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
		}

		/// <summary>A tween of target's value from what getter reads when it starts to endValue;
		/// lerp gives the value at a point from 0 to 1 (beyond them for eases that overshoot).</summary>
		internal static Tweener Run<T>(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			T start = default(T);
			return Add(new Tweener(target, duration, () => start = getter(), p => setter(lerp(start, endValue, p))));
		}

		internal static Tweener Add(Tweener tween)
		{
			if (driver == null) {
				// None yet, or it went with the world it ran in: its tweens are gone too.
				running.Clear();
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<DOTweenComponent>();
			}
			running.Add(tween);
			return tween;
		}

		internal static void Step(float dt)
		{
			foreach (Tween t in running.ToArray()) if (!t.Step(dt)) running.Remove(t);
		}
	}
}
