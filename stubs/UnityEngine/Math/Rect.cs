// Stand-in for Unity's Rect: an axis-aligned 2D rectangle given by position and size (GUI coordinates, y down).
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity's Rect, there is no position, size, min, max, zero, Overlaps or Contains
	/// overload with allowInverse.
	/// </summary>
	public struct Rect {
		float left;
		float top;
		float sizeX;
		float sizeY;

		public Rect(float x, float y, float width, float height) {
			left = x;
			top = y;
			sizeX = width;
			sizeY = height;
		}

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) {
			return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
		}

		public float x { get { return left; } set { left = value; } }
		public float y { get { return top; } set { top = value; } }
		public float width { get { return sizeX; } set { sizeX = value; } }
		public float height { get { return sizeY; } set { sizeY = value; } }

		public Vector2 center {
			get { return new Vector2(x + sizeX / 2f, y + sizeY / 2f); }
			set {
				left = value.x - sizeX / 2f;
				top = value.y - sizeY / 2f;
			}
		}

		// Setting a min edge keeps the opposite edge where it was; setting a max edge changes the size.
		public float xMin {
			get { return left; }
			set {
				float oldxmax = xMax;
				left = value;
				sizeX = oldxmax - left;
			}
		}
		public float yMin {
			get { return top; }
			set {
				float oldymax = yMax;
				top = value;
				sizeY = oldymax - top;
			}
		}
		public float xMax {
			get { return sizeX + left; }
			set { sizeX = value - left; }
		}
		public float yMax {
			get { return sizeY + top; }
			set { sizeY = value - top; }
		}

		// The min edges are inside, the max edges are not.
		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public static bool operator ==(Rect lhs, Rect rhs) {
			return lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
		}
		public static bool operator !=(Rect lhs, Rect rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) {
			if (!(other is Rect)) return false;
			Rect r = (Rect)other;
			return x.Equals(r.x) && y.Equals(r.y) && width.Equals(r.width) && height.Equals(r.height);
		}

		public override int GetHashCode() {
			return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
