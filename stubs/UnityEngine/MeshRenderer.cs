// Stand-in for Unity's MeshRenderer: draws the MeshFilter's mesh; nothing is drawn. The host's screen
// lists the textured meshes the main camera sees in front of it, sized by their colliders (the meshes
// themselves are not kept), farthest first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
		/// <summary>For the host: every textured mesh with a collider seen wholly in front of the main
		/// camera, as a screen rect named after its object, with the texture's name.</summary>
		internal static List<Host.Drawn> Seen()
		{
			List<Host.Drawn> seen = new List<Host.Drawn>();
			Camera cam = Camera.main;
			if (cam == null) return seen;
			foreach (MeshRenderer r in World.FindObjects(typeof(MeshRenderer)).Cast<MeshRenderer>().OrderByDescending(m => Vector3.Distance(m.transform.position, cam.transform.position))) {
				Collider c = r.GetComponent<Collider>();
				if (!r.isVisible || c == null || r.sharedMaterial == null || r.sharedMaterial.mainTexture == null) continue;
				Bounds b = c.bounds;
				float left = float.MaxValue, bottom = float.MaxValue, right = float.MinValue, top = float.MinValue;
				bool behind = false;
				for (int i = 0; i < 8; i++) {
					Vector3 p = cam.WorldToScreenPoint(new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z));
					behind |= p.z <= 0f;
					left = Mathf.Min(left, p.x); right = Mathf.Max(right, p.x);
					bottom = Mathf.Min(bottom, p.y); top = Mathf.Max(top, p.y);
				}
				// Behind the camera, beside the screen or shrunk to nothing: not seen.
				if (behind || Mathf.Min(right, Screen.width) <= Mathf.Max(left, 0f) || Mathf.Min(top, Screen.height) <= Mathf.Max(bottom, 0f)) continue;
				seen.Add(new Host.Drawn("Mesh " + r.sharedMaterial.mainTexture.name, r.name, Rect.MinMaxRect(Mathf.Round(left), Mathf.Round(Screen.height - top), Mathf.Round(right), Mathf.Round(Screen.height - bottom)), true, 1f));
			}
			return seen;
		}
	}
}
