// Stand-in for Unity's MeshFilter: holds an object's mesh. `mesh` is the filter's own copy of
// sharedMesh, made on first access, as in Unity.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		Mesh instance;
		int instanceFor;   // the instance id of the owner of `instance` (a copy made by Instantiate has another)

		public Mesh mesh
		{
			get {
				if (instanceFor != GetInstanceID()) {
					if (instance != null) sharedMesh = instance;
					instance = null;
					instanceFor = GetInstanceID();
				}
				if (instance == null) {
					instance = sharedMesh != null ? (Mesh)sharedMesh.CloneObject() : new Mesh();
					sharedMesh = instance;
				}
				return instance;
			}
			set { sharedMesh = value; instance = value; instanceFor = GetInstanceID(); }
		}
	}
}
