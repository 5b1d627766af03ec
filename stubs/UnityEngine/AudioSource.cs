// Stand-in for Unity's AudioSource: plays an AudioClip over game time. A clip plays from Play until
// its length has passed in Time.time (for ever while loop); nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		AudioClip clipValue;
		float volumeValue = 1f;
		bool playing;
		float startedAt;

		public bool loop { get; set; }

		/// <summary>The clip to play; setting another clip stops playback.</summary>
		public AudioClip clip
		{
			get { return clipValue; }
			set
			{
				if ((object)value == (object)clipValue) return;
				clipValue = value;
				playing = false;
			}
		}

		public float volume
		{
			get { return volumeValue; }
			set { volumeValue = Mathf.Clamp01(value); }
		}

		/// <summary>Plays the clip from its start.</summary>
		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop() { playing = false; }

		/// <summary>True from Play until the clip's length has passed in game time, or for ever while
		/// loop; false with no clip, or when the source is disabled, inactive or destroyed.</summary>
		public bool isPlaying
		{
			get
			{
				if (!playing || destroyed || !isActiveAndEnabled || clipValue == null) return false;
				return loop || Time.time < startedAt + clipValue.length;
			}
		}

		// Unity stops a source when it is disabled, its object deactivated or it is destroyed.
		void OnDisable() { playing = false; }

		/// <summary>For the host: the sources heard now, in scene order.</summary>
		internal static List<AudioSource> Playing()
		{
			List<AudioSource> found = new List<AudioSource>();
			foreach (GameObject go in World.Objects.ToArray()) {
				foreach (Component c in go.components) if (c is AudioSource && ((AudioSource)c).isPlaying) found.Add((AudioSource)c);
			}
			return found;
		}
	}
}
