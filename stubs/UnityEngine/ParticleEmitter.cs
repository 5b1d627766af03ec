// Stand-in for Unity's ParticleEmitter: the legacy particle emitter. Nothing is simulated: Emit adds
// particles at the emitter's position and they stay until replaced; `emit` is kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;

		Particle[] current = new Particle[0];

		/// <summary>A copy of the living particles; setting it replaces them.</summary>
		public Particle[] particles
		{
			get { return (Particle[])current.Clone(); }
			set { current = value == null ? new Particle[0] : (Particle[])value.Clone(); }
		}

		public void Emit(int count)
		{
			List<Particle> all = new List<Particle>(current);
			for (int i = 0; i < count; i++) all.Add(new Particle { position = transform.position, color = Color.white, energy = 1f });
			current = all.ToArray();
		}
	}
}
