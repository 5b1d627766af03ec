// Stand-in for Unity's Rigidbody: an object moved by physics. There is no physics world: its values
// are kept and nothing moves by itself.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		public void WakeUp() { }
	}
}
