// Stand-in for DOTween's ShortcutExtensions43 (DG.Tweening): tweens of a SpriteRenderer's colour.
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Tweens a SpriteRenderer's whole colour, or only its alpha, from its current value.
	/// </summary>
	public static class ShortcutExtensions43
	{
		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return DOTween.Run(target, () => target.color, c => target.color = c, endValue, duration, (a, b, p) => new Color(
				a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p));
		}

		/// <summary>Tweens only the colour's alpha.</summary>
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return DOTween.Run(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, ShortcutExtensions.Lerp);
		}
	}
}
