/// <summary>
/// VersusNewWeeklyResultRewardTBL 한 줄: 모드/순위종류/등급별 주간 결과 보상.
/// </summary>
public class VersusNewResultRewardData
{
	public int					uID;
	public Versus.eModeType		modeType;
	public Versus.eRankKind		rankKind;
	public int					classID;
	public string				rankIcon;			// "-" 이면 아이콘 없음
	public long					rewardMoney;
	public int					rewardItemId1;
	public int					rewardItemValue1;
	public int					rewardItemId2;
	public int					rewardItemValue2;
}
