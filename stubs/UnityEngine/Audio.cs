// Stand-in for the Unity engine: audio sources and clips; nothing is heard, only the playing state is kept.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;

		public float volume = 1;
		public float pitch = 1;
		public AudioClip clip;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void PlayDelayed(float delay) { playing = true; }
		public void PlayScheduled(double time) { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }

		internal override void OnCloned() { playing = false; }
	}

	public class AudioClip : Object
	{
		internal AudioClip() { name = "AudioClip"; }
		public float length { get { return 1; } }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public static class AudioSettings
	{
		public static double dspTime { get { return StandIn.Runtime.unscaledTime; } }
	}
}
