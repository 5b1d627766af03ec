// Stand-in for Unity's Ray: a half-line given by an origin and a unit direction.
using System.Globalization;

namespace UnityEngine {
	public struct Ray {
		Vector3 originPoint;
		Vector3 unitDirection;

		// The direction is normalized.
		public Ray(Vector3 origin, Vector3 direction) {
			originPoint = origin;
			unitDirection = direction.normalized;
		}

		public Vector3 origin { get { return originPoint; } set { originPoint = value; } }
		public Vector3 direction { get { return unitDirection; } set { unitDirection = value.normalized; } }

		// The point distance units along the ray.
		public Vector3 GetPoint(float distance) { return originPoint + unitDirection * distance; }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", originPoint, unitDirection);
		}
	}
}
