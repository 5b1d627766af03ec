namespace EduUtils.Events
{
	using EduUtils.Visual;
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>
	/// The pointer events of an ObjectSequence's object (see MouseEventSystem), raised with the
	/// sequence.
	/// </summary>
	public class SequenceMouseEvent : MonoBehaviour
	{
		public event UnityAction<ObjectSequence, MouseEventType> MouseEvent;

		void Awake()
		{
			gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += Forward;
		}

		void Forward(GameObject target, MouseEventType type)
		{
			if (MouseEvent != null) MouseEvent(target.GetComponent<ObjectSequence>(), type);
		}
	}
}
