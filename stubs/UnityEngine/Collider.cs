// Stand-in for Unity's Collider: an object's shape for triggers, collisions, raycasts and mouse events;
// a plain Collider is a unit box around its transform, sized by the transform's scale.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The world-space box around the collider's shape.</summary>
		public Bounds bounds { get { return Bounds.Around(LocalBounds(), transform.localToWorldMatrix); } }

		/// <summary>The shape's box in the transform's own space.</summary>
		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.one); }

		/// <summary>Takes part in raycasts and mouse events: enabled, not destroyed, on an active object.</summary>
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}
}
