// Part of the stand-in of the Unity engine: the legacy Animation component, AnimationState, AnimationClip, WrapMode,
// and the Animator. Nothing moves: a played clip only runs its time on game time (length 1 s unless its clip says).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		float speedNow = 1f, startTime, startAt;
		public AnimationState(string name, float length) { this.name = name; this.length = length; }
		public string name { get; }
		public float length { get; set; }
		public bool enabled { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float speed { get { return speedNow; } set { float t = time; speedNow = value; time = t; } }
		// The time runs on game time from where it was last set, at the state's speed, while the state is enabled.
		public float time
		{
			get { return enabled ? startTime + (Time.time - startAt) * speedNow : startTime; }
			set { startTime = value; startAt = Time.time; }
		}
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		internal bool Running
		{
			get {
				if (!enabled) return false;
				if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
				float t = time;
				return speedNow >= 0f ? t < length : t > 0f;
			}
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states;
		int statesOf;   // the instance the states belong to: a clone (its fields copied) starts with its own
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;

		Dictionary<string, AnimationState> States
		{
			get {
				if (states == null || statesOf != GetInstanceID()) { states = new Dictionary<string, AnimationState>(); statesOf = GetInstanceID(); }
				return states;
			}
		}

		public AnimationState this[string name]
		{
			get {
				// This stub creates a new state for an unknown name, 1 s long unless the name is
				// the clip's, whereas Unity's indexer returns null for an animation the component
				// lacks.
				if (!States.TryGetValue(name, out AnimationState s)) {
					float len = clip != null && clip.name == name ? clip.length : 1f;
					States[name] = s = new AnimationState(name, len) { wrapMode = clip != null && clip.name == name ? clip.wrapMode : wrapMode };
				}
				return s;
			}
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			var s = this[newName];
			s.length = newClip.length;
			s.wrapMode = newClip.wrapMode;
		}
		public int GetClipCount() => States.Count;
		public bool isPlaying { get { foreach (var s in States.Values) if (s.Running) return true; return false; } }
		public bool IsPlaying(string name) => States.TryGetValue(name, out var s) && s.Running;

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(PlayMode mode) => Play();
		/// <summary>
		/// This stub always returns true and disables every other state whatever the mode or layer,
		/// whereas Unity returns false for an unknown name and by default stops only the same
		/// layer.
		/// </summary>
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			foreach (var o in States.Values) if (o != s) o.enabled = false;
			if (!s.Running) { s.enabled = false; s.time = s.speed >= 0f ? 0f : s.length; }
			s.enabled = true;
			return true;
		}
		public void CrossFade(string animation) => Play(animation);
		/// <summary>
		/// The fade is instant here, since the length and mode are ignored, whereas Unity blends
		/// between the animations.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode = PlayMode.StopSameLayer) => Play(animation);
		public void Stop() { foreach (var s in States.Values) Stop(s); }
		public void Stop(string name) { if (States.TryGetValue(name, out var s)) Stop(s); }
		static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed { get; set; } = 1f;
		public string currentState { get; private set; }

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetTrigger(string name) => parameters[name] = true;
		public void ResetTrigger(string name) => parameters.Remove(name);
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => currentState = stateName;
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) => currentState = stateName;
	}
}
