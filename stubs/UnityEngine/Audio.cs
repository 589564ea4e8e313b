// Stand-in of the Unity engine for running the scripts here: AudioSource and AudioClip.
// No sound: a source is playing for its clip's length in game time (over its pitch) unless it loops.
using System;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public AudioClip() { }

		// As in Unity: the length is samples / frequency seconds.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) {
			return Create(name, lengthSamples, channels, frequency, stream);
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		bool playing, paused;
		float position, last, oneShotEnd = float.NegativeInfinity;

		public AudioSource() { }

		internal override void Awaken() { if (playOnAwake && clip != null) Play(); }

		// Brings the play position up to the current game time.
		void Sync() {
			float now = Time.time, dt = now - last;
			last = now;
			if (!playing || paused || dt <= 0f) return;
			position += dt * pitch;
			if (clip == null) { playing = false; return; }
			if (loop) { if (clip.length > 0f) position = Mathf.Repeat(position, clip.length); }
			else if (position >= clip.length) { playing = false; position = 0f; }
		}

		public bool isPlaying {
			get { Sync(); return (playing && !paused) || Time.time < oneShotEnd; }
		}
		public float time { get { Sync(); return position; } set { Sync(); position = value; } }

		public void Play() {
			Sync();
			if (clip == null) return;
			playing = true;
			paused = false;
			position = 0f;
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip == null || pitch <= 0f) return;
			oneShotEnd = Mathf.Max(oneShotEnd, Time.time + clip.length / pitch);
		}
		public void Stop() { Sync(); playing = paused = false; position = 0f; oneShotEnd = float.NegativeInfinity; }
		public void Pause() { Sync(); paused = true; }
		public void UnPause() { Sync(); paused = false; }
	}
}
