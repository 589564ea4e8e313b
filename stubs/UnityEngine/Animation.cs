// Stand-in of the Unity engine for running the scripts here: Animation, AnimationState and AnimationClip.
// No pose is sampled: each playing state's time runs with game time x speed (brought up to date
// whenever the animation is used) and honours its wrap mode. CrossFade switches at once (no blend).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object {
		public float length { get; set; }
		public float frameRate = 30f;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationClip() { }
		// For the host: a clip of that name and length in seconds.
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState {
		internal Animation owner;
		float t, s = 1f;
		bool on;

		public string name;
		public AnimationClip clip { get; internal set; }
		public WrapMode wrapMode;
		public float weight;
		public int layer;
		public AnimationBlendMode blendMode;

		public float length { get { return clip != null ? clip.length : 0f; } }
		public float time { get { owner.Sync(); return t; } set { owner.Sync(); t = value; } }
		public float speed { get { owner.Sync(); return s; } set { owner.Sync(); s = value; } }
		public bool enabled { get { owner.Sync(); return on; } set { owner.Sync(); on = value; } }
		public float normalizedTime {
			get { float l = length; return l > 0f ? time / l : 0f; }
			set { time = value * length; }
		}

		internal bool Playing { get { return on; } }
		internal void Start() { on = true; weight = 1f; }
		internal void Halt() { on = false; t = 0f; weight = 0f; }
		internal AnimationState CopyFor(Animation a) { AnimationState c = (AnimationState)MemberwiseClone(); c.owner = a; return c; }

		// dt of game time; Once stops and rewinds at the end, Loop wraps, PingPong wraps over twice
		// the length, ClampForever holds the end and goes on playing.
		internal void Advance(float dt) {
			if (!on || dt <= 0f || s == 0f) return;
			t += dt * s;
			float l = length;
			switch (wrapMode) {
				case WrapMode.Loop: if (l > 0f) t = Mathf.Repeat(t, l); break;
				case WrapMode.PingPong: if (l > 0f) t = Mathf.Repeat(t, 2f * l); break;
				case WrapMode.ClampForever: t = Mathf.Clamp(t, 0f, l); break;
				default: if ((s > 0f && t >= l) || (s < 0f && t <= 0f)) Halt(); break;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();
		int statesOwner; // the id of the animation the states belong to: a clone gets its own copies
		string queued;
		float last;
		WrapMode mode = WrapMode.Default;

		public AnimationClip clip;
		public bool playAutomatically = true;

		public Animation() { }

		internal override void Awaken() { if (playAutomatically && clip != null) Play(); }

		List<AnimationState> States {
			get {
				if (statesOwner != GetInstanceID()) {
					List<AnimationState> own = new List<AnimationState>();
					foreach (AnimationState st in states) own.Add(st.CopyFor(this));
					states = own;
					statesOwner = GetInstanceID();
				}
				if (clip != null && states.Find(st => st.name == clip.name) == null) Add(clip, clip.name);
				return states;
			}
		}

		// Brings every playing state up to the current game time (not while disabled or inactive).
		internal void Sync() {
			float now = Time.time, dt = now - last;
			last = now;
			if (dt <= 0f || !isActiveAndEnabled) return;
			foreach (AnimationState st in States) st.Advance(dt);
			if (queued != null && !AnyPlaying()) { string name = queued; queued = null; Play(name); }
		}
		bool AnyPlaying() { foreach (AnimationState st in States) if (st.Playing) return true; return false; }
		AnimationState Find(string name) { return States.Find(st => st.name == name); }

		public WrapMode wrapMode {
			get { return mode; }
			set { mode = value; foreach (AnimationState st in States) st.wrapMode = value; }
		}

		public AnimationState this[string name] { get { Sync(); return Find(name); } }

		public void AddClip(AnimationClip clip, string newName) {
			Sync();
			Add(clip, newName);
		}
		void Add(AnimationClip c, string newName) {
			states.RemoveAll(st => st.name == newName);
			states.Add(new AnimationState { owner = this, name = newName, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : mode });
		}
		public void RemoveClip(string clipName) { States.RemoveAll(st => st.name == clipName); }
		public AnimationClip GetClip(string name) { AnimationState st = Find(name); return st != null ? st.clip : null; }
		public int GetClipCount() { return States.Count; }

		public bool isPlaying { get { Sync(); return AnyPlaying(); } }
		public bool IsPlaying(string name) { Sync(); AnimationState st = Find(name); return st != null && st.Playing; }

		// The default clip (or the first one).
		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) {
			Sync();
			if (clip != null) return Play(clip.name, mode);
			return States.Count > 0 && Play(States[0].name, mode);
		}
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		// Starts the state where its time stands (a stopped state stands at 0) and stops the others.
		public bool Play(string name, PlayMode mode) {
			Sync();
			AnimationState target = Find(name);
			if (target == null) return false;
			foreach (AnimationState st in States)
				if (st != target && st.Playing && (mode == PlayMode.StopAll || st.layer == target.layer)) st.Halt();
			target.Start();
			return true;
		}
		public void CrossFade(string name) { Play(name, PlayMode.StopSameLayer); }
		public void CrossFade(string name, float fadeLength) { Play(name, PlayMode.StopSameLayer); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
		// After the playing states end (at once when none plays).
		public void CrossFadeQueued(string name) { CrossFadeQueued(name, 0.3f, QueueMode.CompleteOthers); }
		public void CrossFadeQueued(string name, float fadeLength) { CrossFadeQueued(name, fadeLength, QueueMode.CompleteOthers); }
		public void CrossFadeQueued(string name, float fadeLength, QueueMode queue) {
			Sync();
			if (queue == QueueMode.PlayNow || !AnyPlaying()) Play(name); else queued = name;
		}

		// The weight is set at once (no fade); a weight of 0 leaves the state not playing.
		public void Blend(string name) { Blend(name, 1f, 0.3f); }
		public void Blend(string name, float targetWeight) { Blend(name, targetWeight, 0.3f); }
		public void Blend(string name, float targetWeight, float fadeLength) {
			AnimationState st = this[name];
			if (st == null) return;
			st.enabled = targetWeight > 0f;
			st.weight = targetWeight;
		}
		// Layers are not blended here: nothing to keep in step.
		public void SyncLayer(int layer) { }

		public void Stop() { Sync(); queued = null; foreach (AnimationState st in States) st.Halt(); }
		public void Stop(string name) { Sync(); AnimationState st = Find(name); if (st != null) st.Halt(); }
		public void Rewind() { foreach (AnimationState st in States) st.time = 0f; }
		public void Rewind(string name) { AnimationState st = this[name]; if (st != null) st.time = 0f; }

		public IEnumerator GetEnumerator() { Sync(); return States.ToArray().GetEnumerator(); }
	}
}
