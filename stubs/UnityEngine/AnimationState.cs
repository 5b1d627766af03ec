// Stand-in for Unity's AnimationState: one clip of an Animation, with its wrap mode, speed and time.
// Its time is worked out from Time.time; a Once clip stops (and rewinds) when it passes its end.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		readonly string stateName;
		readonly AnimationClip stateClip;
		float speedValue = 1f;
		float from;     // the state's time at 'since'
		float since;    // the game time 'from' was taken
		bool playing;

		/// <summary>Default uses the clip's wrap mode, and Once when that is Default too.</summary>
		public WrapMode wrapMode { get; set; }

		internal AnimationState(string name, AnimationClip clip, WrapMode wrapMode)
		{
			stateName = name;
			stateClip = clip;
			this.wrapMode = wrapMode;
		}

		public string name { get { return stateName; } }
		public AnimationClip clip { get { return stateClip; } }
		public float length { get { return stateClip.length; } }

		public float speed
		{
			get { return speedValue; }
			set { Rebase(); speedValue = value; }
		}

		/// <summary>Seconds into the clip; it keeps growing while a Loop clip plays, as in Unity.</summary>
		public float time
		{
			get { Settle(); return Now(); }
			set { from = value; since = Time.time; }
		}

		internal bool isPlaying { get { Settle(); return playing; } }

		internal void Begin()
		{
			Settle();
			if (playing) return;
			playing = true;
			since = Time.time;
		}

		internal void End()
		{
			playing = false;
			from = 0f;
			since = Time.time;
		}

		float Now() { return playing ? from + (Time.time - since) * speedValue : from; }

		void Rebase()
		{
			Settle();
			from = Now();
			since = Time.time;
		}

		WrapMode Effective()
		{
			if (wrapMode != WrapMode.Default) return wrapMode;
			return (object)stateClip != null && stateClip.wrapMode != WrapMode.Default ? stateClip.wrapMode : WrapMode.Once;
		}

		// Stops a Once clip whose time has run past its end (or below 0 when played backwards).
		void Settle()
		{
			if (!playing) return;
			WrapMode mode = Effective();
			if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return;
			float t = Now();
			if (speedValue >= 0f ? t >= length : t <= 0f) End();
		}
	}
}
