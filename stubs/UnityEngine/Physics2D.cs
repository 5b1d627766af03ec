// Stand-in for Unity's Physics2D: raycasts in the xy plane against enabled 2D colliders' bounds.
namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>The nearest collider on the ray; one holding the origin is hit at once, as Unity's
		/// queriesStartInColliders does, so a zero direction tests the point alone.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = float.PositiveInfinity;
			foreach (Object o in World.FindObjects(typeof(Collider2D))) {
				Collider2D c = (Collider2D)o;
				if (!c.enabled) continue;
				Bounds b = c.bounds;
				float near = 0f, far = float.PositiveInfinity;
				Clip(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far);
				Clip(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far);
				if (near <= far && near < nearest) {
					nearest = near;
					hit.colliderRef = c;
				}
			}
			return hit;
		}

		/// <summary>Narrows [near, far] to the part of the ray within [lo, hi] along one axis.</summary>
		static void Clip(float o, float d, float lo, float hi, ref float near, ref float far)
		{
			if (Mathf.Abs(d) < 1e-12f) {
				if (o < lo || o > hi) near = float.PositiveInfinity;
				return;
			}
			near = Mathf.Max(near, Mathf.Min((lo - o) / d, (hi - o) / d));
			far = Mathf.Min(far, Mathf.Max((lo - o) / d, (hi - o) / d));
		}
	}
}
