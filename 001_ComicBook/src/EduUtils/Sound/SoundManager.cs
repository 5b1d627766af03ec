namespace EduUtils.Sound
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Plays the scene's sounds by layer (SFX, VOICE). Clips are added once and played as often as
	/// needed; each playing sound is an AudioSource on an object named after its layer, under the
	/// manager's object. The manager goes with its scene; reset drops it and its sounds at once.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		static SoundManager instance;

		readonly Dictionary<string, SoundLayer> layers = new Dictionary<string, SoundLayer>();

		public static SoundManager getInstance()
		{
			if (instance == null) instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			return instance;
		}

		/// <summary>Stops every sound and forgets the clips: the next getInstance starts afresh.</summary>
		public static void reset()
		{
			if (instance != null) DestroyImmediate(instance.gameObject);
			instance = null;
		}

		public SoundLayer getLayerByName(string name)
		{
			SoundLayer layer;
			if (!layers.TryGetValue(name, out layer)) layers[name] = layer = new SoundLayer(name);
			return layer;
		}

		public SoundClip addSound(AudioClip clip, SoundLayer layer) { return new SoundClip(this, clip, layer); }
		public SoundClip addSound(AudioClip clip, string category) { return addSound(clip, getLayerByName(category)); }
		public SoundClip addSound(AudioClip clip, SoundCategory category = SoundCategory.SFX) { return addSound(clip, category.ToString()); }

		public List<SoundClip> addSounds(AudioClip[] clips, string category)
		{
			List<SoundClip> added = new List<SoundClip>();
			foreach (AudioClip clip in clips) added.Add(addSound(clip, category));
			return added;
		}

		public List<SoundClip> addSounds(AudioClip[] clips, SoundCategory category) { return addSounds(clips, category.ToString()); }

		public AudibleSound Play(SoundClip clip) { return clip.Play(); }

		/// <summary>Whether a sound of that clip is playing.</summary>
		public bool IsPlaying(SoundClip clip)
		{
			foreach (AudibleSound sound in GetComponentsInChildren<AudibleSound>()) {
				if (sound.Clip == clip && sound.IsPlaying) return true;
			}
			return false;
		}

		public void StopAll()
		{
			foreach (AudibleSound sound in GetComponentsInChildren<AudibleSound>()) sound.Stop();
		}
	}
}
