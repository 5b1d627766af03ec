// Stand-in for Unity's BoxCollider: a box of the given size around its center, in the transform's space.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;

		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}
}
