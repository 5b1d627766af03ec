// What the mini-game scenes share: the camera, the close button, the star effect prefab (a
// ParticleSystemCleaner of one second, drawn as a "Stars" picture), the answer pictures (each an
// ObjectSequence with a child picture for each word, scaled to nothing until the game scales it in)
// and the words' clips.
using EduUtils.Visual;
using UnityEngine;

public static class MiniGames
{
	/// <summary>The camera and the close button; gives the star effect prefab.</summary>
	public static ParticleSystemCleaner Scene()
	{
		Sprites.MainCamera();
		Sprites.Button("closebtn", 984, 40, 60, 60).gameObject.AddComponent<ComicBookGameCloseButton>();
		return Stars();
	}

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

	/// <summary>That many pictures of that size in a row across the middle of the screen.</summary>
	public static ObjectSequence[] Pictures(int count, float size, params string[] words)
	{
		ObjectSequence[] pictures = new ObjectSequence[count];
		for (int i = 0; i < count; i++) {
			pictures[i] = Sprites.Sequence("Picture" + (i + 1), 512 + (i - (count - 1) / 2f) * (size + 50), 384, size, size, words);
			pictures[i].transform.localScale = Vector3.zero;
		}
		return pictures;
	}

	/// <summary>A clip for each word, of distinct lengths: 0.3 s, 0.4 s, ...</summary>
	public static AudioClip[] Words(params string[] words)
	{
		AudioClip[] clips = new AudioClip[words.Length];
		for (int i = 0; i < words.Length; i++) clips[i] = Scenes.Clip(words[i], 0.3f + 0.1f * i);
		return clips;
	}
}
