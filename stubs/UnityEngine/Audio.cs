// Stand-in for the Unity engine: audio sources and clips, with no sound output.
namespace UnityEngine {

	public class AudioClip {
		public float length { get; set; } = 0.5f;
	}

	public class AudioSource : Behaviour {
		public float volume = 1, pitch = 1;
		public int priority = 128;
		public bool isPlaying { get; private set; }
		// The clip of the last PlayOneShot.
		public AudioClip lastOneShot { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Pause() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			lastOneShot = clip;
		}
	}
}
