// Stand-in for the Unity engine: AudioSource and AudioClip; they hold their state and make no sound.
namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded = 0, Loaded = 2 }

	public partial class AudioClip : Object
	{
		public AudioClip() { name = ""; }
		public float length { get; set; }
		public AudioDataLoadState loadState { get; private set; } = AudioDataLoadState.Loaded;
		public bool UnloadAudioData() { loadState = AudioDataLoadState.Unloaded; return true; }
	}

	public partial class AudioSource : Behaviour
	{
		float m_Delay;
		public AudioSource() { Ticker.Add(this); }
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		// Playing from Play until Stop, Pause or the end of a clip that does not loop (time runs with the frames).
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; time = 0f; m_Delay = 0f; }
		public void PlayDelayed(float delay) { Play(); m_Delay = delay > 0f ? delay : 0f; }
		public void Stop() { isPlaying = false; time = 0f; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = clip != null; }

		internal void Tick(float deltaTime)
		{
			if (!isPlaying || !isActiveAndEnabled) return;
			if (m_Delay > 0f) { m_Delay -= deltaTime; if (m_Delay > 0f) return; deltaTime = -m_Delay; m_Delay = 0f; }
			time += deltaTime * Mathf.Abs(pitch);
			if (clip == null) { isPlaying = false; return; }
			if (time >= clip.length)
			{
				if (loop && clip.length > 0f) time %= clip.length;
				else { isPlaying = false; time = 0f; }
			}
		}
	}
}
