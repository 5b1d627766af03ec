// Parts the mini-games' scenes share: the stars a won game shows.
using EduUtils.Visual;
using UnityEngine;

public static class MiniGames
{
	/// <summary>The stars prefab: a particle effect of one second that cleans itself up.</summary>
	public static ParticleSystemCleaner Stars()
	{
		GameObject stars = new GameObject("Stars");
		stars.AddComponent<ParticleSystem>().duration = 1f;
		ParticleSystemCleaner cleaner = stars.AddComponent<ParticleSystemCleaner>();
		Host.Prefab(stars);
		return cleaner;
	}
}
