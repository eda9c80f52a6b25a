// Stand-in for the engine's Animator and legacy Animation: named states that run for their length on scaled time.
// Stand-in additions, as the controller and clip assets would give them: Animator.SetStateLength(state, seconds) gives a state a
// length after which the animator returns to defaultState (the first state given a length unless set; length 0 never ends);
// AnimationClip.length is settable.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct AnimatorStateInfo {
		internal string name;
		public float length;
		public float normalizedTime;
		public bool IsName (string name) { return this.name == name; }
	}

	public sealed class Animator : Behaviour {
		public string defaultState;
		Dictionary<string, float> lengths = new Dictionary<string, float>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string state;
		float stateTime;

		public void SetStateLength (string state, float seconds) {
			lengths[state] = seconds;
			if (defaultState == null) defaultState = state;
		}

		string current { get { return state ?? defaultState; } }

		public void CrossFade (string stateName, float transitionDuration) { state = stateName; stateTime = 0f; }
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { float v; floats.TryGetValue(name, out v); return v; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) {
			float length = Length(current);
			return new AnimatorStateInfo { name = current, length = length, normalizedTime = length > 0f ? stateTime / length : stateTime };
		}

		float Length (string s) { float l; return s != null && lengths.TryGetValue(s, out l) ? l : 0f; }

		internal void Advance (float dt) {
			if (!enabled) return;
			stateTime += dt;
			float length = Length(current);
			if (length > 0f && stateTime >= length) { state = defaultState; stateTime = 0f; }
		}
	}

	public sealed class AnimationClip : Object {
		public float length { get; set; }
	}

	[System.Serializable]
	public sealed class AnimationState {
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time;
		public float length { get { return clip.length; } }
	}

	// Legacy animation: one state plays at a time; PlayQueued ones follow when it ends.
	public sealed class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();
		[System.NonSerialized] List<AnimationState> queue = new List<AnimationState>();
		[System.NonSerialized] AnimationState playing;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator () { return states.ToArray().GetEnumerator(); }
		public bool IsPlaying (string name) { return playing != null && playing.name == name; }

		public void AddClip (AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }
		// Starts at once when nothing plays, otherwise after what is playing and queued.
		public AnimationState PlayQueued (string animation) {
			AnimationState s = this[animation];
			if (playing == null) { playing = s; s.time = 0f; }
			else queue.Add(s);
			return s;
		}

		internal void Advance (float dt) {
			if (playing == null || !enabled) return;
			playing.time += dt;
			float over = playing.time - playing.length;
			if (over < 0f) return;
			playing.time = 0f;
			playing = queue.FirstOrDefault();
			if (playing == null) return;
			queue.RemoveAt(0);
			playing.time = over;
		}
	}
}
