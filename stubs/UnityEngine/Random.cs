// Stand-in of the Unity engine for running the scripts here: Random, seedable and deterministic.
using System;

namespace UnityEngine {
	public static class Random {
		static int seedValue = 0;
		static System.Random rng = new System.Random(0);

		public static int seed {
			get { return seedValue; }
			set { seedValue = value; rng = new System.Random(value); }
		}

		// float: min and max both inclusive; int: max exclusive (min when max <= min).
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}
		public static Vector2 insideUnitCircle {
			get {
				while (true) {
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}
	}
}
