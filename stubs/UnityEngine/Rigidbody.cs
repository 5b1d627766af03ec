// Stand-in for Unity's Rigidbody: an object moved by physics. There is no physics world: a body that
// is not kinematic moves by its velocity each physics step; with gravity on it rests on the ground,
// whose friction takes the velocity away after the step (a kinematic one's too). Nothing falls.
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

		/// <summary>The physics step: bodies move by their velocity.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
				if (!body.isKinematic) body.transform.position += body.velocity * dt;
				if (body.useGravity) body.velocity = Vector3.zero;
			}
		}
	}
}
