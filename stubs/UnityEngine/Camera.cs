// Stand-in for Unity's Camera: the view; Camera.main is the enabled camera tagged MainCamera. A
// perspective camera at its transform, looking along transform.forward, with fieldOfView (vertical,
// degrees) over its viewport (rect, a part of the Screen); it maps screen points (origin bottom left,
// z = distance in front of the camera) to the world and back.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		/// <summary>The camera-space direction (z = 1) through a screen point.</summary>
		Vector3 Through(float x, float y)
		{
			float w = Mathf.Max(1, Screen.width * rect.width), h = Mathf.Max(1, Screen.height * rect.height);
			x -= Screen.width * rect.x;
			y -= Screen.height * rect.y;
			float tan = (float)System.Math.Tan(fieldOfView * 0.5f * System.Math.PI / 180.0);
			return new Vector3((x / w * 2f - 1f) * tan * (w / h), (y / h * 2f - 1f) * tan, 1f);
		}

		/// <summary>The ray from the near plane through a screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = Through(position.x, position.y);
			Quaternion rotation = transform.rotation;
			return new Ray(transform.position + rotation * (local * nearClipPlane), rotation * local);
		}

		/// <summary>The world point at a screen point, position.z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (Through(position.x, position.y) * position.z);
		}
	}
}
