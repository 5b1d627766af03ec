namespace EduUtils.Events
{
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>
	/// Raises MouseEvent for the left button over the object's enabled 2D collider: MOUSE_DOWN when
	/// it goes down, RELEASED when it comes up, and CLICK when it comes up over the object it went
	/// down on.
	/// </summary>
	public class MouseEventSystem : MonoBehaviour
	{
		public event UnityAction<GameObject, MouseEventType> MouseEvent;

		bool pressed;

		void Update()
		{
			bool over = MouseEventProccessor.Instance.IsOver(gameObject);
			if (Input.GetMouseButtonDown(0) && over) {
				pressed = true;
				Raise(MouseEventType.MOUSE_DOWN);
			}
			if (Input.GetMouseButtonUp(0)) {
				if (over) Raise(MouseEventType.RELEASED);
				if (over && pressed) Raise(MouseEventType.CLICK);
				pressed = false;
			}
		}

		void Raise(MouseEventType type)
		{
			if (MouseEvent != null) MouseEvent(gameObject, type);
		}
	}
}
