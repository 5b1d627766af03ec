// Stand-in for Unity's Rigidbody2D: a 2D object moved by physics. There is no physics world: its
// values are kept and nothing moves by itself; a force changes the velocity as one physics step would.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float mass = 1f;
		public float rotation;
		public Vector2 velocity;

		/// <summary>A kinematic body takes no force.</summary>
		public void AddForce(Vector2 force)
		{
			if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
		}
	}
}
