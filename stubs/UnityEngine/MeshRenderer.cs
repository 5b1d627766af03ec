// Stand-in for Unity's MeshRenderer: draws the MeshFilter's mesh; nothing is drawn.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
