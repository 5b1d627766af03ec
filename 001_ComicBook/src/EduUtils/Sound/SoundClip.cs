namespace EduUtils.Sound
{
	using UnityEngine;

	/// <summary>
	/// A clip added to the SoundManager on a layer; each Play starts a new AudibleSound of it.
	/// </summary>
	public class SoundClip
	{
		readonly SoundManager manager;
		readonly SoundLayer layer;

		/// <summary>The volume its sounds play at, from 0 to 1.</summary>
		public float RelativeVolume = 1f;

		public SoundClip(SoundManager manager, AudioClip clip, SoundLayer layer)
		{
			this.manager = manager;
			this.Clip = clip;
			this.layer = layer;
		}

		public AudioClip Clip { get; private set; }

		/// <summary>The clip's length in seconds.</summary>
		public float Length { get { return Clip.length; } }

		public AudibleSound Play()
		{
			GameObject source = new GameObject(layer.name);
			source.transform.parent = manager.transform;
			AudibleSound sound = source.AddComponent<AudibleSound>();
			sound.Begin(this);
			return sound;
		}
	}
}
