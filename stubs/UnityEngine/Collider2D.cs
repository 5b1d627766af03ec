// Stand-in for Unity's Collider2D: an object's flat shape for 2D raycasts and pointer tests; a plain
// Collider2D is a unit square around its transform, sized by the transform's scale.
namespace UnityEngine
{
	public class Collider2D : Component
	{
		public bool enabled = true;

		/// <summary>The world-space box around the shape (no depth).</summary>
		public Bounds bounds { get { return Bounds.Around(LocalBounds(), transform.localToWorldMatrix); } }

		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)); }

		/// <summary>Whether the point (x, y in world space) lies within the shape.</summary>
		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}
}
