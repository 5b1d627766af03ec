// Stand-in for Unity's Collider: an object's shape for triggers, collisions, raycasts and mouse events;
// a plain Collider is a unit box around its transform, sized by the transform's scale.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The world-space box around the collider's shape.</summary>
		public Bounds bounds
		{
			get {
				Bounds local = LocalBounds();
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 c = local.center, e = local.extents;
				Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
				for (int i = 0; i < 8; i++) {
					Vector3 corner = new Vector3(
						c.x + ((i & 1) == 0 ? -e.x : e.x),
						c.y + ((i & 2) == 0 ? -e.y : e.y),
						c.z + ((i & 4) == 0 ? -e.z : e.z));
					world.Encapsulate(m.MultiplyPoint3x4(corner));
				}
				return world;
			}
		}

		/// <summary>The shape's box in the transform's own space.</summary>
		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.one); }

		/// <summary>Takes part in raycasts and mouse events: enabled, not destroyed, on an active object.</summary>
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}
}
