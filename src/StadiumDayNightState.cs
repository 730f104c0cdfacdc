/// <summary>
/// 구장 시간대 (낮, 노을, 밤). total 은 아직 정해지지 않음.
/// </summary>
public enum StadiumDayNightState
{
	Day = 0,
	Sunset,
	Night,
	total
}
