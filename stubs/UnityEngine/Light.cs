// Stand-in for Unity's Light: a light; its values are kept.
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
