// Stand-in for Unity's PrimitiveType: the shapes GameObject.CreatePrimitive makes.
namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere = 0,
	}
}
