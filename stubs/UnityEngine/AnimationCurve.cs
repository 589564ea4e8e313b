// Stand-in of the Unity engine for running the scripts here: AnimationCurve and Keyframe; Evaluate is
// a cubic Hermite between keys using their tangents, clamped outside the first and last key.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Keyframe {
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve {
		List<Keyframe> list = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys {
			get { return list.ToArray(); }
			set { list = new List<Keyframe>(value); list.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public int length { get { return list.Count; } }

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		public int AddKey(Keyframe key) {
			int i = list.FindIndex(k => k.time >= key.time);
			if (i >= 0 && list[i].time == key.time) return -1;
			if (i < 0) i = list.Count;
			list.Insert(i, key);
			return i;
		}

		/// <summary>
		/// Unity's curve treats an infinite tangent as a step and can loop outside its keys through
		/// preWrapMode and postWrapMode; this stub has neither, so an infinite tangent gives
		/// infinity or NaN here.
		/// </summary>
		public float Evaluate(float time) {
			if (list.Count == 0) return 0f;
			if (time <= list[0].time) return list[0].value;
			Keyframe last = list[list.Count - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (list[i].time < time) i++;
			Keyframe a = list[i - 1], b = list[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
				+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}
	}
}
