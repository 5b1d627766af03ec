// Stand-in for Unity's Space: world or local axes.
namespace UnityEngine
{
	public enum Space { World, Self }
}
