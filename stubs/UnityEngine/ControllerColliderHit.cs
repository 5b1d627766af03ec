// Stand-in for Unity's ControllerColliderHit: what a CharacterController touched while moving
// (raised by the host through Host.ControllerHit).
namespace UnityEngine
{
	public class ControllerColliderHit
	{
		internal CharacterController controllerRef;
		internal Collider colliderRef;
		internal GameObject hitObject;
		internal Vector3 direction;

		public CharacterController controller { get { return controllerRef; } }
		public Collider collider { get { return colliderRef; } }
		public GameObject gameObject { get { return hitObject; } }
		public Transform transform { get { return hitObject.transform; } }
		public Vector3 moveDirection { get { return direction; } }
	}
}
