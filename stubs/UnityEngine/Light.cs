// Stand-in for Unity's Light: a light; its values are kept.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
	}
}
