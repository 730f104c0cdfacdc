/// <summary>
/// 방출 보상 구간 한 줄
/// </summary>
public class ManageReleaseData : CardRangeData
{
	public int releaseReturn;		// 돌려 주는 캐시
}
