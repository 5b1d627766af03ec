// Stand-in for Unity's CollisionFlags: which sides of a CharacterController its last Move touched.
namespace UnityEngine
{
	[System.Flags]
	public enum CollisionFlags
	{
		None = 0,
		Below = 4,
	}
}
