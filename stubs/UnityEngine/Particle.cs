// Stand-in for Unity's Particle: one legacy particle.
namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;
		public Color color;
		public float energy;
	}
}
