/*
 * Plays an audio clip through SoundManager on a layer named after SoundActionLayer. Init registers
 * the clip once. Each DoAction sets the volume, plays the clip and, unless it loops, reports
 * completion when the sound ends. ForceFinish stops the last played instance.
 */
using UnityEngine;
using EduUtils.Sound;

namespace ComicBook.Actions {
    [ExecuteInEditMode]
    public class SoundAction : ComicBookAction {

        public enum SoundActionLayer { SFX = 0, VOICE = 1 };

        public float volume = 1;
        public SoundActionLayer layer = SoundActionLayer.VOICE;
        [Header("Action Specific Properties")]
        [ReadOnly]
        public float Length;
        public AudioClip audioClip;

        public bool loop;


        SoundClip clip;
        AudibleSound aSound;

        public override void Init() {
			base.Init();
            // layer.ToString() gives the enum name, SFX or VOICE, which is then looked up as a
            // SoundManager layer name.
            clip = SoundManager.getInstance().addSound(audioClip, SoundManager.getInstance().getLayerByName(layer.ToString()));

		}

		public override float DoAction()
		{
			clip.RelativeVolume = volume;
			aSound = clip.Play();
			aSound.loop = loop;
			// A looping sound never subscribes, so it never dispatches completion.
			if (!loop) aSound.SoundComplete += ASound_SoundComplete;
			return 0f;
		}

		void ASound_SoundComplete (AudibleSound sound)
		{
			DispatchComplete ();
		}

		public override void ForceFinish ()
		{
			if (aSound != null) aSound.Stop ();
		}

		public override string SanityCheck() {
			if (loop && WaitToFinishBeforeNextAction) {
				return "Cannot have a looping action with WaitToFinish since it will never finish!";
			}
			return SANE;
		}

        protected override void Update()
        {
            base.Update();
        }

    }
}
