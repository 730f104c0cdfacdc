/// <summary>
/// 금칙어 한 줄
/// </summary>
public class CommonClubSlangData
{
	public int uID;
	public string slang;
}
