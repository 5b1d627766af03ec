// Stand-in for Unity's RaycastHit2D: what a 2D raycast hit; collider is null when it hit nothing.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		internal Collider2D colliderRef;

		public Collider2D collider { get { return colliderRef; } }
	}
}
