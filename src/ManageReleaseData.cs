/// <summary>
/// 방출 보상 구간 한 줄
/// </summary>
public class ManageReleaseData
{
	public int uID;
	public int cardKind;
	public int enchantMin;
	public int enchantMax;
	public int overallMin;
	public int overallMax;
	public int releaseReturn;		// 돌려 주는 캐시
}
