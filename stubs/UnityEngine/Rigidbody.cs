// Stand-in for Unity's Rigidbody: an object moved by physics.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
	}
}
