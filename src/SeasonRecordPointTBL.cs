using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 기록 점수 테이블의 공통 부분: 타자(B)/투수(P) 기록 항목마다 한 개당 점수를 읽어, 한 선수
/// 기록의 점수 합을 낸다. 시즌 경기 MVP 점수와 시상 점수 테이블들이 이 형식을 쓴다.
/// </summary>
public abstract class SeasonRecordPointTBL<TBL> : LineTBL<TBL>
	where TBL : SeasonRecordPointTBL<TBL>, new()
{
	Dictionary<BatterRecord.Type, float> dicBatter = new Dictionary<BatterRecord.Type, float>();
	Dictionary<PitcherRecord.Type, float> dicPitcher = new Dictionary<PitcherRecord.Type, float>();

	public override int length
	{
		get { return dicBatter.Count + dicPitcher.Count; }
	}

	protected override void ReadRow(string[] cols)
	{
		float point = float.Parse(cols[2], System.Globalization.CultureInfo.InvariantCulture);
		if ("B" == cols[0])
			dicBatter[(BatterRecord.Type)Enum.Parse(typeof(BatterRecord.Type), cols[1])] = point;
		else
			dicPitcher[(PitcherRecord.Type)Enum.Parse(typeof(PitcherRecord.Type), cols[1])] = point;
	}

	public override void Destroy()
	{
		dicBatter.Clear();
		dicPitcher.Clear();
	}

	public int GetRecordPoint(BatterRecord record)
	{
		if (null == record) return 0;
		float sum = 0f;
		foreach (KeyValuePair<BatterRecord.Type, float> pair in dicBatter)
			sum += record.GetRecord(pair.Key) * pair.Value;
		return Mathf.RoundToInt(sum);
	}

	public int GetRecordPoint(PitcherRecord record)
	{
		if (null == record) return 0;
		float sum = 0f;
		foreach (KeyValuePair<PitcherRecord.Type, float> pair in dicPitcher)
			sum += record.GetRecord(pair.Key) * pair.Value;
		return Mathf.RoundToInt(sum);
	}

	public int GetRecordPoint(IRecord record)
	{
		if (record is BatterRecord) return GetRecordPoint(record as BatterRecord);
		if (record is PitcherRecord) return GetRecordPoint(record as PitcherRecord);
		return 0;
	}
}

/// <summary>
/// 시즌 경기 MVP 점수(한 경기 기록).
/// </summary>
public class SeasonGameMvpPointTBL : SeasonRecordPointTBL<SeasonGameMvpPointTBL>
{
	static public int GetGamePlayPoint(BatterRecord record) { return Singleton<SeasonGameMvpPointTBL>.Inst.GetRecordPoint(record); }
	static public int GetGamePlayPoint(PitcherRecord record) { return Singleton<SeasonGameMvpPointTBL>.Inst.GetRecordPoint(record); }
}

/// <summary>
/// 시즌 시상 점수: 야수(타격 기록).
/// </summary>
public class SeasonAwardPointFielderTBL : SeasonRecordPointTBL<SeasonAwardPointFielderTBL>
{
	static public int GetPoint(IRecord record) { return Singleton<SeasonAwardPointFielderTBL>.Inst.GetRecordPoint(record as BatterRecord); }
}

/// <summary>
/// 시즌 시상 점수: 선발 투수.
/// </summary>
public class SeasonAwardPointStarterTBL : SeasonRecordPointTBL<SeasonAwardPointStarterTBL>
{
	static public int GetPoint(IRecord record) { return Singleton<SeasonAwardPointStarterTBL>.Inst.GetRecordPoint(record as PitcherRecord); }
}

/// <summary>
/// 시즌 시상 점수: 구원 투수.
/// </summary>
public class SeasonAwardPointRelieferTBL : SeasonRecordPointTBL<SeasonAwardPointRelieferTBL>
{
	static public int GetPoint(IRecord record) { return Singleton<SeasonAwardPointRelieferTBL>.Inst.GetRecordPoint(record as PitcherRecord); }
}
