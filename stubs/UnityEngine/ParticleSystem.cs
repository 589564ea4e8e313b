// Stand-in of the Unity engine for running the scripts here: ParticleSystem, plain state (no particles are simulated).
namespace UnityEngine {
	public class ParticleSystem : Component {
		public bool loop = true;
		public bool enableEmission = true;
		public bool playOnAwake = true;

		bool playing;

		public ParticleSystem() { }

		internal override void Awaken() { if (playOnAwake) playing = true; }

		public int particleCount { get; private set; } // every particle Emit made (they do not die here)
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Emit(int count) { particleCount += count; }
	}
}
