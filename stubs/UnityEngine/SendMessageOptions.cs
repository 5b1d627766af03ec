// Stand-in for Unity's SendMessageOptions: whether a message needs a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
