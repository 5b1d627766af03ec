// Stand-in for Unity's Collider2D: an object's shape for 2D triggers, collisions and raycasts; a unit
// square around its transform, sized by the transform's scale.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
}
