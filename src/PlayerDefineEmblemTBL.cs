public class PlayerDefineEmblemData
{
	public int		subKind;
	public bool		isLiveOverall;		// 실시간 종합 능력치 카드
	public string	emblemIcon;
	public string	emblemIcon_Small;
	public string	overallUp;
	public string	overallDown;
	public string	overallEquals;
}

/// <summary>
/// The emblem of a card's sub kind (TBL/PlayerDefineEmblemTBL: SubKind, LiveOverall, Emblem,
/// EmblemSmall, OverallUp, OverallDown, OverallEquals).
/// </summary>
public class PlayerDefineEmblemTBL : DicTBL<PlayerDefineEmblemTBL, int, PlayerDefineEmblemData>
{
	protected override void ReadRow(string[] cols)
	{
		PlayerDefineEmblemData data = new PlayerDefineEmblemData();

		int index = 0;
		data.subKind			= int.Parse(cols[index++]);
		data.isLiveOverall		= int.Parse(cols[index++]) != 0;
		data.emblemIcon			= cols[index++];
		data.emblemIcon_Small	= cols[index++];
		data.overallUp			= cols[index++];
		data.overallDown		= cols[index++];
		data.overallEquals		= cols[index++];

		dicData[data.subKind] = data;
	}

	//------------------------------------------------------------------

	static public PlayerDefineEmblemData GetData(int subKind)
	{
		return Find(subKind);
	}
}
