/// <summary>
/// 시즌 홈런더비 설정 값의 이름.
/// </summary>
public enum SeasonHomerunDefine
{
	PitcherUID = 0,			// 더비에 공을 던지는 배팅볼 투수
	AI_HitChance,			// AI 타자의 한 라운드 타격 기회
	AI_HitChance_Rematch,	// 동점 재경기의 타격 기회
	PlayTime,				// 유저 라운드 제한 시간(초)
	Max
}

/// <summary>
/// 시즌 홈런더비 설정 테이블: 이름별 값.
/// </summary>
public class SeasonHomerunDefineTBL : ConstTBL<SeasonHomerunDefineTBL, SeasonHomerunDefine>
{
	static public int GetData(SeasonHomerunDefine key)
	{
		return (int)Value(key, true);
	}
}
