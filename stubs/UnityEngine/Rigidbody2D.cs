// Stand-in for Unity's Rigidbody2D: a body's 2D physics values; a force changes its velocity as one
// physics step would.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public float rotation;
		public float mass = 1f;

		public void AddForce(Vector2 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
	}
}
