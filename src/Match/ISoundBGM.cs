namespace Match
{
	/// <summary>
	/// The app's BGM player as the match sees it (GameSound.RegisterBGMSound).
	/// </summary>
	public interface ISoundBGM
	{
		void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f);
		void StopBGMSound(BGMSoundType eType, float fadeTime = 0.0f);
		void StopBGMSound();
	}
}
