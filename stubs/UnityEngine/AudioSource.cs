// Stand-in for Unity's AudioSource: plays an AudioClip over game time. A clip plays from Play until
// its length has passed in Time.time (forever while loop); nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		AudioClip clipValue;
		float volumeValue = 1f;
		bool playing;
		float startedAt;
		int playedBy;
		List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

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
			Own();
			playing = true;
			startedAt = Time.time;
		}

		public void Stop() { playing = false; }

		/// <summary>Plays a clip once alongside the source's own clip; isPlaying does not count it.</summary>
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if ((object)clip == null) return;
			Own();
			oneShots.RemoveAll(s => Time.time >= s.Value);
			oneShots.Add(new KeyValuePair<AudioClip, float>(clip, Time.time + Duration(clip)));
		}

		/// <summary>True from Play until the clip's length has passed in game time, or for ever while
		/// loop; false with no clip, or when the source is disabled, inactive or destroyed.</summary>
		public bool isPlaying
		{
			get
			{
				if (!playing || playedBy != GetInstanceID() || !Audible() || clipValue == null) return false;
				return loop || Time.time < startedAt + Duration(clipValue);
			}
		}

		// Instantiate copies a source's fields; a copy starts silent, with its own one-shot list.
		void Own()
		{
			if (playedBy == GetInstanceID()) return;
			playedBy = GetInstanceID();
			playing = false;
			oneShots = new List<KeyValuePair<AudioClip, float>>();
		}

		bool Audible() { return !destroyed && (object)gameObject != null && isActiveAndEnabled; }

		float Duration(AudioClip c)
		{
			float speed = Mathf.Abs(pitch);
			return speed > 0f ? c.length / speed : float.PositiveInfinity;
		}

		// Unity stops a source when it is disabled, its object deactivated or it is destroyed.
		void OnDisable()
		{
			if (playedBy != GetInstanceID()) return;
			playing = false;
			oneShots.Clear();
		}

		/// <summary>The clips heard from this source now: its own clip while playing, then the one-shots.</summary>
		internal IEnumerable<AudioClip> Sounding()
		{
			if (isPlaying) yield return clipValue;
			if (playedBy != GetInstanceID() || !Audible()) yield break;
			foreach (KeyValuePair<AudioClip, float> s in oneShots.ToArray()) if (Time.time < s.Value) yield return s.Key;
		}

		/// <summary>For the host: the sources heard now, in scene order.</summary>
		internal static IEnumerable<AudioSource> Playing()
		{
			List<AudioSource> found = new List<AudioSource>();
			foreach (GameObject go in World.Objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					AudioSource s = c as AudioSource;
					if ((object)s != null && s.Sounding().GetEnumerator().MoveNext()) found.Add(s);
				}
			}
			return found;
		}
	}
}
