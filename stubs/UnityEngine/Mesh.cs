// Stand-in for Unity's Mesh: vertices and triangles (empty unless set); nothing is drawn.
namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		int[] tris = new int[0];

		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = value == null ? new int[0] : (int[])value.Clone(); } }

		/// <summary>The box around the vertices, in the mesh's own space.</summary>
		public Bounds bounds
		{
			get {
				if (verts.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
				Bounds b = new Bounds(verts[0], Vector3.zero);
				foreach (Vector3 v in verts) b.Encapsulate(v);
				return b;
			}
		}

		internal override Object CloneObject() { return new Mesh { name = name, verts = verts, tris = tris }; }
	}
}
