// Stand-in for Unity's Physics2D: raycasts in the x-y plane against enabled 2D colliders' boxes.
namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>The first collider the ray from origin along direction meets; a collider holding
		/// the origin is met at once (with a zero direction, only those are).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D nearest = new RaycastHit2D();
			float best = float.PositiveInfinity;
			foreach (GameObject go in World.Objects.ToArray()) {
				foreach (Component c in go.components) {
					Collider2D col = c as Collider2D;
					float t;
					if (col == null || !col.Live || !Enter(col.bounds, origin, direction, out t) || t >= best) continue;
					best = t;
					nearest.colliderRef = col;
				}
			}
			return nearest;
		}

		/// <summary>Where the ray enters the box (0 if it starts inside); false if it misses it.</summary>
		static bool Enter(Bounds b, Vector2 o, Vector2 d, out float enter)
		{
			float near = 0f, far = float.PositiveInfinity;
			float[] lo = { b.min.x, b.min.y }, hi = { b.max.x, b.max.y }, os = { o.x, o.y }, ds = { d.x, d.y };
			enter = 0f;
			for (int i = 0; i < 2; i++) {
				if (System.Math.Abs(ds[i]) < 1e-12f) {
					if (os[i] < lo[i] || os[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			enter = near;
			return near <= far;
		}
	}
}
