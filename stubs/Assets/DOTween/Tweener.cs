// Stand-in for DOTween's Tweener (DG.Tweening): a tween of one value from where it is to an end value.
using System;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply) : base(target, duration, begin, apply) { }
	}
}
