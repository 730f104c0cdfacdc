/// <summary>
/// The user's settings that GameSetting keeps in PlayerPrefs, each under its value name.
/// </summary>
public enum SettingType
{
	FirstStart,
	Language,
	NameLanguage,
	GrapicQuility,
	FrameRate,
	RealTimeShadowDrawing,
	SimulGameSpeed,
	FailTutorialCount,
	Volume_BGM,
	Volume_EFFECT,
	Volume_CHEERSONG,
	Volume_COMMENTARY,
	Vivrate,
	EmoticonOnOff,
	PushAll,
	PushGame,
	PushNight,
	PushNotify,
	PlayOptionAutoTracking,
	PlayOptionAutoRelease,
	PlayOptionAutoThrow,
	PlayOptionAutoRunning,
	PlayOptionAutoDefShift,
	PlayOptionCatcherLead,
}
