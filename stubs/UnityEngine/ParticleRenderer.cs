// Stand-in for Unity's ParticleRenderer: draws a legacy emitter's particles; nothing is drawn.
namespace UnityEngine
{
	public class ParticleRenderer : Renderer
	{
	}
}
