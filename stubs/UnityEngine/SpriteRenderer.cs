// Stand-in for Unity's SpriteRenderer: draws a sprite tinted by a colour, in sortingOrder. Nothing is
// rendered; the host's screen lists the sprites the main camera sees, bottom first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;

		/// <summary>The world-space box of the sprite.</summary>
		public Bounds bounds { get { return Bounds.Around(sprite != null ? sprite.bounds : new Bounds(), transform.localToWorldMatrix); } }

		/// <summary>For the host: every sprite seen, as screen rects named after their objects, with
		/// the sprite's name and the shader of a material that replaces the default look.</summary>
		internal static List<Host.Drawn> Seen()
		{
			List<Host.Drawn> seen = new List<Host.Drawn>();
			Camera cam = Camera.main;
			if (cam == null) return seen;
			foreach (SpriteRenderer r in World.FindObjects(typeof(SpriteRenderer)).Cast<SpriteRenderer>().OrderBy(s => s.sortingOrder)) {
				if (!r.isVisible || r.sprite == null || r.color.a <= 0f) continue;
				Bounds b = r.bounds;
				Vector3 lo = cam.WorldToScreenPoint(b.min), hi = cam.WorldToScreenPoint(b.max);
				lo = new Vector3(Mathf.Round(lo.x), Mathf.Round(lo.y), 0f);
				hi = new Vector3(Mathf.Round(hi.x), Mathf.Round(hi.y), 0f);
				// Beside the screen or shrunk to nothing: not seen.
				if (Mathf.Min(hi.x, Screen.width) <= Mathf.Max(lo.x, 0f) || Mathf.Min(hi.y, Screen.height) <= Mathf.Max(lo.y, 0f)) continue;
				string look = r.sprite.name + (r.sharedMaterial != null ? ", " + r.sharedMaterial.shader.name : "");
				seen.Add(new Host.Drawn("Sprite " + look, r.name, Rect.MinMaxRect(lo.x, Screen.height - hi.y, hi.x, Screen.height - lo.y), true, r.color.a));
			}
			return seen;
		}
	}
}
