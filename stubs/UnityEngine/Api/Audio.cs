// Stand-in for the Unity engine: AudioSource and AudioClip; they hold their state and make no sound.
namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

	public partial class AudioClip : Object
	{
		public AudioClip() { name = ""; }
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 2;
		public int frequency { get; set; } = 44100;
		public AudioDataLoadState loadState { get; private set; } = AudioDataLoadState.Loaded;
		public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }
		public bool UnloadAudioData() { loadState = AudioDataLoadState.Unloaded; return true; }
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public int priority { get; set; } = 128;
		public float time { get; set; }
		// Playing from Play until Stop or Pause: there is no mixer here to run the clip out.
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; time = 0f; }
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { isPlaying = false; time = 0f; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = clip != null; }
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
