// Stand-in for Unity's RaycastHit2D: the 2D collider a ray met, or none.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		internal Collider2D colliderRef;

		public Collider2D collider { get { return colliderRef; } }
	}
}
