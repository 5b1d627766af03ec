// What the mini-games' scenes share: the star effect prefab (a ParticleSystemCleaner that removes it
// once it has played) and the inspector fields of a game, set by name as the scene file sets them.
using EduUtils.Visual;
using UnityEngine;

public static class MiniGames
{
	/// <summary>The star effect prefab: a picture drawn above the others, playing for a second.</summary>
	public static ParticleSystemCleaner Stars()
	{
		SpriteRenderer stars = Sprites.Picture("Stars", 512, 384, 200, 200);
		stars.sortingOrder = 10;
		stars.gameObject.AddComponent<ParticleSystem>().duration = 1f;
		ParticleSystemCleaner cleaner = stars.gameObject.AddComponent<ParticleSystemCleaner>();
		Host.Prefab(stars.gameObject);
		return cleaner;
	}

	/// <summary>Sets the component's fields: pairs of a field's name and its value.</summary>
	public static T Inspect<T>(T component, params object[] fields) where T : Component
	{
		for (int i = 0; i < fields.Length; i += 2) typeof(T).GetField((string)fields[i]).SetValue(component, fields[i + 1]);
		return component;
	}
}
