// Stand-in for Unity's ParticleSystem: an effect that emits for its duration; no particles are drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		/// <summary>How long the effect emits, in seconds (set in the editor).</summary>
		public float duration = 1f;
	}
}
