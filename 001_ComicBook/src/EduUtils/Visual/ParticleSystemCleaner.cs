namespace EduUtils.Visual
{
	using System.Collections;
	using UnityEngine;

	/// <summary>
	/// Removes a one-shot particle effect when it has played: after its ParticleSystem's duration it
	/// raises ParticleSystemDone once and destroys its object.
	/// </summary>
	public class ParticleSystemCleaner : ParticleSystemEvent
	{
		IEnumerator Start()
		{
			ParticleSystem effect = GetComponent<ParticleSystem>();
			yield return new WaitForSeconds(effect != null ? effect.duration : 0f);
			RaiseDone();
			Destroy(gameObject);
		}
	}
}
