public class PlayerDefineKindData
{
	/// <summary>
	/// A card label's look: its label option (UILabelOptionTBL) and outline colour (ContentsColorTBL).
	/// </summary>
	public class LabelInfo
	{
		public int optionID;
		public int effColorID;
	}

	public int			kindID;
	public int			stringID;			// 종류 이름
	public bool			isYearJoker;		// 년도 조건을 무시
	public bool			isTeamJoker;		// 팀 조건을 무시 (조커팀 0)
	public int			pieceItemID;		// 선수 조각 아이템
	public string		frontBG;
	public string		backBG;
	public string		smallBG;
	public LabelInfo	frontLabel = new LabelInfo();
	public LabelInfo	backLabel = new LabelInfo();
	public LabelInfo	smallLabel = new LabelInfo();
	public string		szYearIconSmall;
	public string		szYearIconLarge;
	public string		frontEffectPrefab;
	public string		smallEffectPrefab;
	public string		frontKindDeco = "-";
	public string		backKindDeco = "-";
	public string		smallKindDeco = "-";
	public string		szLargeBottomBar = "-";
	public string		szSmallBottomBar = "-";
}

/// <summary>
/// What each card kind (normal, joker, ...) is: its name, the conditions it ignores, its piece
/// item and the art and labels of its card.
/// </summary>
public class PlayerDefineKindTBL : DicTBL<PlayerDefineKindTBL, int, PlayerDefineKindData>
{
	protected override void ReadRow(string[] cols)
	{
		PlayerDefineKindData data = new PlayerDefineKindData();

		int index = 0;
		data.kindID					= int.Parse(cols[index++]);
		data.stringID				= int.Parse(cols[index++]);
		data.isYearJoker			= 0 < int.Parse(cols[index++]);
		data.isTeamJoker			= 0 < int.Parse(cols[index++]);
		data.pieceItemID			= int.Parse(cols[index++]);
		data.frontBG				= cols[index++];
		data.backBG					= cols[index++];
		data.smallBG				= cols[index++];
		data.frontLabel.optionID	= int.Parse(cols[index++]);
		data.frontLabel.effColorID	= int.Parse(cols[index++]);
		data.backLabel.optionID		= int.Parse(cols[index++]);
		data.backLabel.effColorID	= int.Parse(cols[index++]);
		data.smallLabel.optionID	= int.Parse(cols[index++]);
		data.smallLabel.effColorID	= int.Parse(cols[index++]);
		data.szYearIconSmall		= cols[index++];
		data.szYearIconLarge		= cols[index++];
		data.frontEffectPrefab		= cols[index++];
		data.smallEffectPrefab		= cols[index++];

		dicData.Add(data.kindID, data);
	}

	//------------------------------------------------------------------

	static public PlayerDefineKindData GetKindData(int kind)
	{
		return Find(kind, true);
	}

	/// <summary>
	/// The piece item of the kind; 0 when the kind has none.
	/// </summary>
	static public int GetPieceItemID(int kind)
	{
		PlayerDefineKindData val = null;
		return Singleton<PlayerDefineKindTBL>.Inst.dicData.TryGetValue(kind, out val) ? val.pieceItemID : 0;
	}
}
