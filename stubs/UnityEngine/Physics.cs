// Stand-in for Unity's Physics: mouse events on objects and raycasts against colliders' bounds.
namespace UnityEngine
{
	public static class Physics
	{
		internal static void MouseEvents() { }
	}
}
