/// <summary>
/// The UI effect sounds that AppSound.PlayUISound plays.
/// </summary>
public enum UIEffectSound
{
	Ok = 0,
	Cancel,
	MenuSelect,
	GameStart,
	Celebrate,

	Max
}
