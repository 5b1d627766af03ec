namespace EduUtils.Sound
{
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>
	/// One playing of a SoundClip. SoundComplete is raised once when it has played to its end (not
	/// when it is stopped); then it is gone.
	/// </summary>
	public class AudibleSound : MonoBehaviour
	{
		public event UnityAction<AudibleSound> SoundComplete;

		public SoundClip Clip { get; private set; }

		AudioSource source;

		public bool loop {
			get { return source.loop; }
			set { source.loop = value; }
		}

		public bool IsPlaying { get { return source != null && source.isPlaying; } }

		internal void Begin(SoundClip clip)
		{
			Clip = clip;
			source = gameObject.AddComponent<AudioSource>();
			source.clip = clip.Clip;
			source.volume = clip.RelativeVolume;
			source.Play();
		}

		public void Stop()
		{
			source.Stop();
			enabled = false;
			Destroy(gameObject);
		}

		void Update()
		{
			if (source.isPlaying) return;
			Destroy(gameObject);
			if (SoundComplete != null) SoundComplete(this);
		}
	}
}
