/// <summary>
/// 리그 구분(팀 그룹 테이블의 teamLeague 값과 같은 번호).
/// </summary>
public enum E_PROTOCOL_LEAGUE_TYPE
{
	E_LEAGUE_TYPE_NONE = 0,
	E_LEAGUE_TYPE_AMERICAN = 1,
	E_LEAGUE_TYPE_NATIONAL = 2,
}
