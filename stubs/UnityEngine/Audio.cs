// Stand-in for the engine's audio: clips with a length, sources that play for the clip's length on the DSP clock, the listener volume.
namespace UnityEngine {
	public static class AudioSettings {
		internal static double dsp;
		// The audio clock moves a whole mixing buffer (1024 samples at 44.1 kHz) at a time, so
		// frames can read the same value.
		public static double dspTime { get { return System.Math.Floor(dsp * 44100 / 1024 + 1e-9) * 1024 / 44100; } }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public sealed class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public sealed class AudioSource : Behaviour {
		AudioClip currentClip;
		// Another clip stops the source, so that clip starts from its beginning.
		public AudioClip clip { get { return currentClip; } set { if (value != currentClip) Stop(); currentClip = value; } }
		public float volume = 1f;
		public bool loop;
		public float time;
		bool playing, paused, scheduled;
		double scheduledTime;
		System.Collections.Generic.List<float> oneShotsLeft = new System.Collections.Generic.List<float>();

		public bool isPlaying { get { return playing || oneShotsLeft.Count > 0; } }

		// Plays the clip over whatever the source plays; the source counts as playing until it ends.
		public void PlayOneShot (AudioClip clip, float volumeScale) { oneShotsLeft.Add(clip.length); }

		// Resumes a paused source, as in 4.x; otherwise starts from the beginning.
		public void Play () {
			if (clip == null) return;
			if (!paused) time = 0f;
			playing = true; paused = false; scheduled = false;
		}
		public void PlayScheduled (double time) {
			playing = false; paused = false; this.time = 0f;
			scheduled = true; scheduledTime = time;
		}
		public void Stop () { oneShotsLeft.Clear(); playing = paused = scheduled = false; time = 0f; }
		public void Pause () { if (playing) { playing = false; paused = true; } }

		internal void Advance (float dt) {
			oneShotsLeft = oneShotsLeft.ConvertAll(t => t - dt).FindAll(t => t > 0f);
			if (scheduled && AudioSettings.dsp >= scheduledTime && clip != null) {
				scheduled = false; playing = true;
				time = (float)(AudioSettings.dsp - scheduledTime);
			} else if (playing) time += dt;
			if (!playing || clip == null || time < clip.length) return;
			if (loop) time %= clip.length;
			else { playing = false; time = 0f; }
		}
	}
}
