// Stand-in for Unity's SphereCollider: a sphere of the given radius around its center, in the
// transform's space; raycasts and mouse events test the box around it.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;

		internal override Bounds LocalBounds() { return new Bounds(center, Vector3.one * (radius * 2f)); }
	}
}
