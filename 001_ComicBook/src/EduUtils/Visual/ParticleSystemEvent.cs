namespace EduUtils.Visual
{
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>
	/// A particle effect that tells when it is done: ParticleSystemDone is raised with the effect.
	/// </summary>
	public abstract class ParticleSystemEvent : MonoBehaviour
	{
		public event UnityAction<ParticleSystemEvent> ParticleSystemDone;

		protected void RaiseDone()
		{
			if (ParticleSystemDone != null) ParticleSystemDone(this);
		}
	}
}
