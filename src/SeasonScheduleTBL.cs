using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 페넌트레이스 일정 한 경기: 난이도, 회차, 원정/홈 팀, 홈런 더비/올스타 표시, 구장.
/// </summary>
public class SeasonScheduleData
{
	public int level;
	public int round;
	public int awayTeamID;
	public int homeTeamID;
	public int hrDerby;
	public int allStar;
	public int stadiumID;

	public SeasonScheduleData()
	{}
}

public class SeasonScheduleTBL : GroupTBL<SeasonScheduleTBL, int, SeasonScheduleData>
{
	protected override void ReadRow(string[] cols)
	{
		SeasonScheduleData data = new SeasonScheduleData();

		int index = 0;
		data.level	= int.Parse(cols[index++]);
		data.round	= int.Parse(cols[index++]);
		data.awayTeamID	= int.Parse(cols[index++]);
		data.homeTeamID	= int.Parse(cols[index++]);
		data.hrDerby	= int.Parse(cols[index++]);
		data.allStar	= int.Parse(cols[index++]);
		data.stadiumID	= int.Parse(cols[index++]);

		AddData(data.level, data);
	}

	//------------------------------------------------------------------
	// 난이도의 일정 전체, 표의 순서대로 (같은 회차의 경기는 붙어 있어야 한다).
	static public List<SeasonScheduleData> GetSchedule(int key)
	{
		return Find(key, true);
	}
}
