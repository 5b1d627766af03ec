// Stand-in for Unity's Bounds: an axis-aligned 3D box given by its center and extents (half its size).
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Bounds {
		Vector3 centerPoint;
		Vector3 halfSize;

		public Bounds(Vector3 center, Vector3 size) {
			centerPoint = center;
			halfSize = size * 0.5f;
		}

		public Vector3 center { get { return centerPoint; } set { centerPoint = value; } }
		public Vector3 extents { get { return halfSize; } set { halfSize = value; } }
		public Vector3 size { get { return halfSize * 2f; } set { halfSize = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center + extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max) {
			extents = (max - min) * 0.5f;
			center = min + extents;
		}

		// Points on the faces count as inside.
		public bool Contains(Vector3 point) {
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		// Touching boxes count as intersecting.
		public bool Intersects(Bounds bounds) {
			Vector3 lo = min, hi = max, blo = bounds.min, bhi = bounds.max;
			return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
		}

		// Grows the box to include the point.
		public void Encapsulate(Vector3 point) {
			Vector3 lo = min, hi = max;
			SetMinMax(
				new Vector3(Math.Min(lo.x, point.x), Math.Min(lo.y, point.y), Math.Min(lo.z, point.z)),
				new Vector3(Math.Max(hi.x, point.x), Math.Max(hi.y, point.y), Math.Max(hi.z, point.z)));
		}

		// Grows the box to include the other box.
		public void Encapsulate(Bounds bounds) {
			Encapsulate(bounds.center - bounds.extents);
			Encapsulate(bounds.center + bounds.extents);
		}

		// The world-space box around a local box carried by a transform's matrix.
		internal static Bounds Around(Bounds local, Matrix4x4 m) {
			Vector3 c = local.center, e = local.extents;
			Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
			for (int i = 0; i < 8; i++) {
				world.Encapsulate(m.MultiplyPoint3x4(new Vector3(
					c.x + ((i & 1) == 0 ? -e.x : e.x),
					c.y + ((i & 2) == 0 ? -e.y : e.y),
					c.z + ((i & 4) == 0 ? -e.z : e.z))));
			}
			return world;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", centerPoint, halfSize);
		}
	}
}
