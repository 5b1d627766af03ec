// Stand-in for Unity's Renderer: draws an object; nothing is rendered, its values are kept. `material`
// is the renderer's own copy of its shared material, made on first access, as in Unity.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		Material instance;
		int instanceFor;   // the instance id of the owner of `instance` (a copy made by Instantiate has another)

		/// <summary>This renderer's own material (a copy of sharedMaterial, or a plain Diffuse one).</summary>
		public Material material
		{
			get {
				if (instanceFor != GetInstanceID()) {
					// A copy made by Instantiate shares the original's material until it asks for its own.
					if (instance != null) sharedMaterial = instance;
					instance = null;
					instanceFor = GetInstanceID();
				}
				if (instance == null) {
					instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material(Shader.Find("Diffuse"));
					instance.name = instance.name + " (Instance)";
					sharedMaterial = instance;
				}
				return instance;
			}
			set {
				// Like Unity: the given material becomes the shared one; the next read copies it.
				sharedMaterial = value;
				instance = null;
				instanceFor = GetInstanceID();
			}
		}

		/// <summary>True while it is enabled on an active object (every camera is taken to see everything).</summary>
		public bool isVisible { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}
}
