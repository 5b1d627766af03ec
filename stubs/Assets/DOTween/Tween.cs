// Stand-in for DOTween's Tween (DG.Tweening): a value changing over game time. It waits its delay,
// takes its start value, runs its loops with its ease (or curve), then sets the end value, calls
// OnComplete and is gone. A tween whose target object is destroyed is dropped, as DOTween's safe mode does.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal readonly UnityEngine.Object target;
		internal float duration, delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal AnimationCurve curve;
		internal TweenCallback onComplete;
		internal bool active = true;
		readonly Action begin;
		readonly Action<float> apply;
		float position;
		bool started;

		/// <summary>begin takes the start value; apply sets the value at a point from 0 (start) to 1 (end).</summary>
		internal Tween(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
		}

		/// <summary>Moves the tween on by dt seconds; false once it is over.</summary>
		internal bool Step(float dt)
		{
			if (!active) return false;
			if ((object)target != null && target == null) return active = false;
			position += dt;
			if (position < delay) return true;
			Begin();
			float t = position - delay;
			if (loops > 0 && t >= duration * loops) {
				Complete();
				return false;
			}
			int loop = duration > 0 ? (int)(t / duration) : 0;
			float p = duration > 0 ? t / duration - loop : 1f;
			apply(Eased(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - p : p));
			return true;
		}

		void Begin()
		{
			if (started) return;
			started = true;
			begin();
		}

		/// <summary>Sets the value the last loop ends at and calls OnComplete.</summary>
		internal void Complete()
		{
			if (!active) return;
			Begin();
			active = false;
			apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
			if (onComplete != null) onComplete();
		}

		float Eased(float p)
		{
			if (curve != null) return curve.Evaluate(p);
			const float s = 1.70158f, s2 = s * 1.525f;
			switch (ease) {
			case Ease.Linear: return p;
			case Ease.OutQuad: return p * (2f - p);
			case Ease.OutBack: p -= 1f; return p * p * ((s + 1f) * p + s) + 1f;
			case Ease.InOutBack:
				p *= 2f;
				if (p < 1f) return 0.5f * (p * p * ((s2 + 1f) * p - s2));
				p -= 2f;
				return 0.5f * (p * p * ((s2 + 1f) * p + s2) + 2f);
			default: return Bounce(p);
			}
		}

		static float Bounce(float p)
		{
			if (p < 1f / 2.75f) return 7.5625f * p * p;
			if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
			if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
			p -= 2.625f / 2.75f;
			return 7.5625f * p * p + 0.984375f;
		}
	}
}
