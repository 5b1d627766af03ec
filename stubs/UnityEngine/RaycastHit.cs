// Stand-in for Unity's RaycastHit: where a ray met a collider.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider colliderRef;
		internal Vector3 hitPoint, hitNormal;
		internal float hitDistance;

		public Collider collider { get { return colliderRef; } }
		public Transform transform { get { return colliderRef == null ? null : colliderRef.transform; } }
		public Vector3 point { get { return hitPoint; } }
		public Vector3 normal { get { return hitNormal; } }
		public float distance { get { return hitDistance; } }
	}
}
