/// <summary>
/// 경기 중 한 선수의 기록 : 이번 경기의 타격/투구 기록, 시즌 누적(불러온 값), 둘을 합친 통산, 연속 기록.
/// opponentPitcher 는 이 선수가 타석(또는 주자)에 있을 때 상대한 투수의 기록기 (자책점을 그 투수에게 준다).
/// </summary>
public class PlayerRecorder
{
	public PlayerRecorder(int uniqueID, int playerID, int teamID)
	{
		playerUID = uniqueID;
		batterRecord = new BatterRecord(uniqueID, playerID, teamID);
		pitcherRecord = new PitcherRecord(uniqueID, playerID, teamID);
		streakRecord = new StreakRecord(uniqueID, playerID, teamID);
		totalRecord = new TotalRecord(uniqueID, playerID, teamID);
		RefreshTotalReocrd();
	}

	// 선수 카드의 고유 번호
	public int playerUID { get; private set; }

	public BatterRecord batterRecord { get; private set; }
	public PitcherRecord pitcherRecord { get; private set; }
	public StreakRecord streakRecord { get; private set; }

	// 시즌 누적 (경기 전에 불러온 값)
	public IRecord sBatterRecord { get; private set; }
	public IRecord sPitcherRecord { get; private set; }

	// 경기 + 시즌
	public TotalRecord totalRecord { get; private set; }

	// 지금 상대하는 (주자라면 출루 때 상대한) 투수
	public PlayerRecorder opponentPitcher { get; set; }

	// 이 경기 투수 등판 순서 (1 = 선발, 0 = 등판 안 함)
	public int pitcherOrder { get; set; }

	// 아직 경기에 나오지 않아 교체로 들어갈 수 있다 (한 번 빠진 선수는 다시 못 나온다)
	public bool isChangable { get; set; }

	public int GetRecord(BatterRecord.Type type) { return batterRecord.GetRecord(type); }
	public int GetRecord(PitcherRecord.Type type) { return pitcherRecord.GetRecord(type); }

	public void SetRecord(BatterRecord.Type type, int value)
	{
		batterRecord.SetRecord(type, value);
	}

	public void SetRecord(PitcherRecord.Type type, int value, bool refresh = true)
	{
		pitcherRecord.SetRecord(type, value);
		if (refresh)
			RefreshTotalReocrd();
	}

	public void SetRecord(StreakRecord.Type type, StreakRecord.Value value, bool refresh = true)
	{
		streakRecord.SetRecord(type, value);
	}

	public void SetRecord(StreakRecord.Type type, int value, bool refresh = true)
	{
		StreakRecord.Value streak = streakRecord.GetRecord(type);
		streak.ongoing = (ushort)value;
		if (streak.maximum < streak.ongoing)
			streak.maximum = streak.ongoing;
		streakRecord.SetRecord(type, streak);
	}

	public void AddRecord(BatterRecord.Type type, int value = 1)
	{
		batterRecord.AddRecord(type, value);
	}

	public void AddRecord(PitcherRecord.Type type, int value = 1)
	{
		pitcherRecord.AddRecord(type, value);
	}

	/// <summary>
	/// 시즌 기록 하나를 종류(타격/투구)에 맞는 칸에 둔다
	/// </summary>
	public void SetSeasonRecord(IRecord record)
	{
		if (record == null)
			return;

		if (record.recordType == RecordType.Batter)
			sBatterRecord = record;
		else if (record.recordType == RecordType.Pitcher)
			sPitcherRecord = record;
		RefreshTotalReocrd();
	}

	public void RefreshTotalReocrd()
	{
		totalRecord.SetReocrd(batterRecord, sBatterRecord as BatterRecord);
		totalRecord.SetRecord(pitcherRecord, sPitcherRecord as PitcherRecord);
	}
}
