// Stand-in for Unity's MeshCollider: a collider shaped like the object's mesh; the models are missing,
// so it is a unit box.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public bool convex;
	}
}
