/// <summary>
/// IngameDirectionConstTBL 의 항목
/// </summary>
public enum eIngameDirectionConst
{
	CAMEREA_VIEWRATE_STRIKEOUT_BATTER_MYTEAM,
	CAMEREA_VIEWRATE_STRIKEOUT_PITCHER_MYTEAM,
}
