// Stand-in for DOTween's TweenExtensions (DG.Tweening): ending a tween and asking its length.
namespace DG.Tweening
{
	public static class TweenExtensions
	{
		/// <summary>Stops the tween; with complete, first sets its end value and calls OnComplete.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (complete) t.Complete();
			t.active = false;
		}

		/// <summary>The length of one loop, or of all loops (infinity when it loops for ever); the delay is not counted.</summary>
		public static float Duration(this Tween t, bool includeLoops = true)
		{
			if (!includeLoops) return t.duration;
			return t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
		}
	}
}
