// Stand-in for Unity's Camera: the view; Camera.main is the enabled camera tagged MainCamera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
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
	}
}
