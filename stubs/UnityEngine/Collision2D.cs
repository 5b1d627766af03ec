// Stand-in for Unity's Collision2D: the other side of a 2D collision (raised by the host through Host.Collide).
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collider2D colliderRef;

		public Collider2D collider { get { return colliderRef; } }
	}
}
