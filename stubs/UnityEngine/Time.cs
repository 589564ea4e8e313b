// Stand-in of the Unity engine for running the scripts here: Time, advanced by the host each frame.
namespace UnityEngine {

	public static class Time {
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		// One physics step a frame, as long as the frame's scaled time.
		public static float fixedDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance(float dt) {
			frameCount++;
			realtimeSinceStartup += dt;
			deltaTime = dt * scale;
			fixedDeltaTime = deltaTime;
			time += deltaTime;
		}
		internal static void Reset() {
			scale = 1f;
			deltaTime = time = realtimeSinceStartup = fixedDeltaTime = 0f;
			frameCount = 0;
		}
	}

}
