// Stand-in for Unity's Physics: raycasts against enabled colliders' world-space bounds, and the mouse
// events on objects (OnMouseEnter / Exit / Down) that the frame loop asks for.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		internal const int IgnoreRaycastLayer = 4;
		internal const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		static GameObject hovered;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = Cast(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray, float.PositiveInfinity, DefaultRaycastLayers); }

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), DefaultRaycastLayers);
		}

		/// <summary>Every collider that takes part: enabled, on an active, living object.</summary>
		internal static List<Collider> AllColliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in World.Objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col != null && col.Live) all.Add(col);
				}
			}
			return all;
		}

		/// <summary>The hits of a ray within distance, nearest first. A collider whose box holds the
		/// ray's origin is not hit, as in Unity.</summary>
		static RaycastHit[] Cast(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (ray.direction.sqrMagnitude == 0f) return hits.ToArray();
			foreach (Collider c in AllColliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				Vector3 normal;
				if (!Enter(c.bounds, ray, out t, out normal) || t > distance) continue;
				hits.Add(new RaycastHit { colliderRef = c, hitPoint = ray.GetPoint(t), hitNormal = normal, hitDistance = t });
			}
			return hits.OrderBy(h => h.hitDistance).ToArray();
		}

		/// <summary>Where the ray enters the box (slab test); false if it misses or starts inside.</summary>
		static bool Enter(Bounds b, Ray ray, out float enter, out Vector3 normal)
		{
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			enter = 0f;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
				float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float li = i == 0 ? lo.x : i == 1 ? lo.y : lo.z;
				float hi_ = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
				if (System.Math.Abs(di) < 1e-12f) {
					if (oi < li || oi > hi_) return false;
					continue;
				}
				float t1 = (li - oi) / di, t2 = (hi_ - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far) far = t2;
				if (near > far || far < 0f) return false;
			}
			if (near < 0f) return false;   // the origin is inside the box
			enter = near;
			float sign = (axis == 0 ? d.x : axis == 1 ? d.y : d.z) > 0f ? -1f : 1f;
			normal = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
			return true;
		}

		/// <summary>Called by the frame loop before Update: the object whose collider is nearest under the
		/// pointer (seen through Camera.main) gets OnMouseEnter / OnMouseExit when the hovered object
		/// changes, and OnMouseDown when the left button goes down over it.</summary>
		internal static void MouseEvents()
		{
			GameObject over = null;
			Camera cam = Camera.main;
			if (cam != null) {
				RaycastHit hit;
				if (Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, cam.cullingMask & DefaultRaycastLayers))
					over = hit.collider.gameObject;
			}
			if (hovered != null && hovered.destroyed) hovered = null;
			if (over != hovered) {
				if (hovered != null) Send(hovered, "OnMouseExit");
				hovered = over;
				if (over != null) Send(over, "OnMouseEnter");
			}
			if (Input.GetMouseButtonDown(0) && over != null) Send(over, "OnMouseDown");
		}

		static void Send(GameObject go, string message)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) World.Message(c, message);
		}
	}
}
