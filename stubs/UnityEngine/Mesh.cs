// Stand-in for Unity's Mesh: vertices and triangles (empty: the models are missing); nothing is drawn.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}
}
