// Stand-in for Unity's RigidbodyConstraints: which motions of a Rigidbody are frozen.
namespace UnityEngine
{
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeRotationX = 16,
	}
}
