// Stand-in for Unity's ParticleEmitter: the legacy particle emitter; its values are kept.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
	}
}
