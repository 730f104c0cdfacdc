/// <summary>
/// 시즌 난이도 한 줄: 이름/설명/경기 수 문자열, 아이콘, 개방 조건(이전 시즌 우승 횟수), 보상 배율, AI 수준.
/// </summary>
public class SeasonSettingDifficult
{
	public int level;
	public int nameStringID;
	public int descStringID;
	public int gameCountStringID;
	public int gameCount;
	public string difficultIconName;
	public int openTermsStringID;
	public int openTermsValue;
	public float rewardRate;
	public int aiSensitive;
	public int playerEnchant;
	public int aiTeamDeck;
	public int homerunStadiumID;

	public SeasonSettingDifficult()
	{}
}

/// <summary>
/// Season difficulty settings, keyed by level (1..).
/// </summary>
public class SeasonSettingDifficultTBL : DicTBL<SeasonSettingDifficultTBL, int, SeasonSettingDifficult>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonSettingDifficult data = new SeasonSettingDifficult();

		int index = 0;
		// Thirteen columns are read in this fixed order. The icon name is kept as raw text, and
		// every other column except rewardRate must parse as an integer.
		data.level				= int.Parse(cols[index++]);
		data.nameStringID		= int.Parse(cols[index++]);
		data.descStringID		= int.Parse(cols[index++]);
		data.gameCountStringID	= int.Parse(cols[index++]);
		data.gameCount			= int.Parse(cols[index++]);
		data.difficultIconName	= cols[index++];
		data.openTermsStringID	= int.Parse(cols[index++]);
		data.openTermsValue		= int.Parse(cols[index++]);
		// Parsed with the invariant culture, so a cell such as 1.5 reads the same on a device
		// whose locale uses a comma as the decimal separator.
		data.rewardRate			= float.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);
		data.aiSensitive		= int.Parse(cols[index++]);
		data.playerEnchant		= int.Parse(cols[index++]);
		data.aiTeamDeck			= int.Parse(cols[index++]);
		data.homerunStadiumID	= int.Parse(cols[index++]);

		// Keyed by level, so GetData takes the level number directly.
		dicData.Add(data.level, data);
	}

	//------------------------------------------------------------------
	static public SeasonSettingDifficult GetData(int level)
	{
		return Find(level, true);
	}
}
