// Stand-in for Unity's MeshFilter: holds an object's mesh.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}
}
