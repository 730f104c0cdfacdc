/// <summary>
/// 홈런 모드 특수구 한 종류: 이름(화면 문구)과 종류(1,2 점수 / 3 시간 / 4 버프).
/// </summary>
public class HomerunSpecialBallData
{
	public int ballID;
	public int specialBallKind;
	public string specialBallName;
}

/// <summary>
/// Special ball rows keyed by ballID, read from the first three columns of each row.
/// </summary>
public class HomerunSpecialBallTBL : DicTBL<HomerunSpecialBallTBL, int, HomerunSpecialBallData>
{
	protected override void ReadRow(string[] cols)
	{
		HomerunSpecialBallData data = new HomerunSpecialBallData();
		// int.Parse throws a FormatException on an empty or non-numeric cell.
		data.ballID = int.Parse(cols[0]);
		data.specialBallKind = int.Parse(cols[1]);
		data.specialBallName = cols[2];
		// Assigning through the indexer rather than Add means a repeated ballID keeps the later
		// row instead of throwing.
		dicData[data.ballID] = data;
	}

	//------------------------------------------------------------------
	static public HomerunSpecialBallData GetData(int ballID)
	{
		return Find(ballID, true);
	}
}
