// Stand-in for Unity's Renderer: draws an object; nothing is rendered, its values are kept.
namespace UnityEngine
{
	public class Renderer : Component
	{
	}
}
