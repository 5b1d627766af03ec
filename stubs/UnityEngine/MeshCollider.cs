// Stand-in for Unity's MeshCollider: a collider shaped like a mesh; without mesh data it is the box of
// the object's mesh (the MeshFilter's), else a unit box.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public bool convex;

		internal override Bounds LocalBounds()
		{
			MeshFilter filter = GetComponent<MeshFilter>();
			Mesh mesh = filter != null ? filter.sharedMesh : null;
			if (mesh != null && mesh.vertices.Length > 0) return mesh.bounds;
			return base.LocalBounds();
		}
	}
}
