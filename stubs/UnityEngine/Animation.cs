// Stand-in for Unity's Animation: the legacy animation player. Each named state plays its clip for
// the clip's length (over speed) in game time; a name with no clip added gets a placeholder state of
// length 0. Play and CrossFade stop the other states at once (no blending).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		List<AnimationState> stateList = new List<AnimationState>();
		int statesOf;
		WrapMode mode;

		/// <summary>The default clip, which Play() plays.</summary>
		public AnimationClip clip { get; set; }

		/// <summary>Sets the wrap mode of every state, and of states made later.</summary>
		public WrapMode wrapMode
		{
			get { return mode; }
			set
			{
				mode = value;
				foreach (AnimationState s in States) s.wrapMode = value;
			}
		}

		/// <summary>The named state; made on demand as a placeholder of length 0.</summary>
		public AnimationState this[string name] { get { return State(name); } }

		public bool isPlaying { get { return States.Exists(s => s.isPlaying); } }

		/// <summary>Adds a clip as the state newName (what a model's inspector lists).</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			States.RemoveAll(s => s.name == newName);
			States.Add(new AnimationState(newName, clip, mode));
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.isPlaying;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			if ((object)clip == null) return false;
			AnimationState s = States.Find(x => (object)x.clip == (object)clip);
			if (s == null) {
				s = new AnimationState(clip.name, clip, mode);
				States.Add(s);
			}
			PlayState(s);
			return true;
		}

		public bool Play(string animation)
		{
			PlayState(State(animation));
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength) { PlayState(State(animation)); }

		// Instantiate copies this component's fields, the state list with them: a copy makes its own.
		List<AnimationState> States
		{
			get
			{
				if (statesOf != GetInstanceID()) {
					List<AnimationState> own = new List<AnimationState>();
					foreach (AnimationState s in stateList) {
						AnimationState copy = new AnimationState(s.name, s.clip, s.wrapMode);
						copy.speed = s.speed;
						own.Add(copy);
					}
					stateList = own;
					statesOf = GetInstanceID();
				}
				return stateList;
			}
		}

		AnimationState Find(string name) { return States.Find(s => s.name == name); }

		AnimationState State(string name)
		{
			AnimationState s = Find(name);
			if (s == null) {
				s = new AnimationState(name, new AnimationClip { name = name }, mode);
				States.Add(s);
			}
			return s;
		}

		void PlayState(AnimationState state)
		{
			foreach (AnimationState s in States) if (s != state) s.End();
			state.Begin();
		}
	}
}
