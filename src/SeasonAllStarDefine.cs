/// <summary>
/// 올스타전 두 팀의 팀 번호. 실제 팀 번호와 겹치지 않는 값이다.
/// </summary>
public static class SeasonAllStarDefine
{
	public const int aTeamID = 901;
	public const int bTeamID = 902;
}
