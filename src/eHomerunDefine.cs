/// <summary>
/// HomerunDefineTBL 의 항목
/// </summary>
public enum eHomerunDefine
{
	eHomerunDefine_BurningTime,
}
