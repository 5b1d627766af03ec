namespace EduUtils.Events
{
	using UnityEngine;

	/// <summary>
	/// Finds what the pointer is over, for every MouseEventSystem: the pointer is taken through the
	/// main camera into the world and tested against an object's enabled 2D colliders.
	/// </summary>
	public class MouseEventProccessor
	{
		static MouseEventProccessor instance;

		public static MouseEventProccessor Instance {
			get {
				if (instance == null) instance = new MouseEventProccessor();
				return instance;
			}
		}

		/// <summary>
		/// Asks for pointer moves as well as button events. No MouseEventType stands for a move, so
		/// nothing more is raised.
		/// </summary>
		public bool captureMouseMouveEvents;

		/// <summary>Whether the pointer is over one of the object's enabled 2D colliders.</summary>
		public bool IsOver(GameObject target)
		{
			Camera cam = Camera.main;
			if (cam == null) return false;
			Vector2 point = cam.ScreenToWorldPoint(Input.mousePosition);
			foreach (Collider2D area in target.GetComponents<Collider2D>()) {
				if (area.enabled && area.OverlapPoint(point)) return true;
			}
			return false;
		}
	}
}
