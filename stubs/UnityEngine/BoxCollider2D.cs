// Stand-in for Unity's BoxCollider2D: a rectangle of the given size around its offset, in the
// transform's space.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset = Vector2.zero;

		internal override Bounds LocalBounds() { return new Bounds(offset, size); }
	}
}
