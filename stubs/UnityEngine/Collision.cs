// Stand-in for Unity's Collision: the other side of a collision (raised by the host through Host.Collide).
namespace UnityEngine
{
	public class Collision
	{
		internal Collider colliderRef;
		internal GameObject other;

		public Collider collider { get { return colliderRef; } }
		public GameObject gameObject { get { return other; } }
		public Transform transform { get { return other.transform; } }
	}
}
