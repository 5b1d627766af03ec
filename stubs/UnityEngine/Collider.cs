// Stand-in for Unity's Collider: an object's shape for triggers, collisions, raycasts and mouse events.
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
