using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 포스트시즌 대진 한 경기: 대진 방식(case), 시리즈, 시리즈 안 순번, 시드(0 이면 앞 시리즈 승자), 엠블렘.
/// </summary>
public class PostSeasonMatchData
{
	public int seriesCase;
	public int seriesType;
	public int seriesMatchNo;
	public int firstSeed;		// 0 : firstFrom 경기 승자
	public int secondSeed;		// 0 : secondFrom 경기 승자
	public int firstFrom;		// 앞 시리즈 경기 순번
	public int secondFrom;
	public string emblemName;

	public PostSeasonMatchData()
	{}
}

/// <summary>
/// 포스트시즌 시리즈 일정 한 회차: 시리즈, 회차, 홈 팀(1 이면 first 팀), 구장.
/// </summary>
public class PostSeasonScheduleData
{
	public int seriesType;
	public int round;
	public int firstHome;
	public int stadiumID;

	public PostSeasonScheduleData()
	{}
}

public class SeasonPostSeasonTBL : LineTBL<SeasonPostSeasonTBL>
{
	public override int length
	{
		get { return dicMatch.Count + dicSchedule.Count; }
	}

	Dictionary<int, List<PostSeasonMatchData>>		dicMatch;
	Dictionary<int, List<PostSeasonScheduleData>>	dicSchedule;

	public SeasonPostSeasonTBL()
	{
		dicMatch = new Dictionary<int, List<PostSeasonMatchData>>();
		dicSchedule = new Dictionary<int, List<PostSeasonScheduleData>>();
	}

	public override void Destroy()
	{
		dicMatch.Clear();
		dicSchedule.Clear();
	}

	// 한 파일에 두 종류: kind 가 match 이면 대진, schedule 이면 시리즈 일정
	protected override void ReadRow(string[] cols)
	{
		int index = 0;
		string kind = cols[index++];
		if (kind == "match")
		{
			PostSeasonMatchData data = new PostSeasonMatchData();
			data.seriesCase		= int.Parse(cols[index++]);
			data.seriesType		= int.Parse(cols[index++]);
			data.seriesMatchNo	= int.Parse(cols[index++]);
			data.firstSeed		= int.Parse(cols[index++]);
			data.secondSeed		= int.Parse(cols[index++]);
			data.firstFrom		= int.Parse(cols[index++]);
			data.secondFrom		= int.Parse(cols[index++]);
			data.emblemName		= cols[index++];

			List<PostSeasonMatchData> lst;
			if (!dicMatch.TryGetValue(data.seriesCase, out lst))
			{
				lst = new List<PostSeasonMatchData>();
				dicMatch.Add(data.seriesCase, lst);
			}
			lst.Add(data);
		}
		else
		{
			PostSeasonScheduleData data = new PostSeasonScheduleData();
			data.seriesType		= int.Parse(cols[index++]);
			data.round			= int.Parse(cols[index++]);
			data.firstHome		= int.Parse(cols[index++]);
			data.stadiumID		= int.Parse(cols[index++]);

			List<PostSeasonScheduleData> lst;
			if (!dicSchedule.TryGetValue(data.seriesType, out lst))
			{
				lst = new List<PostSeasonScheduleData>();
				dicSchedule.Add(data.seriesType, lst);
			}
			lst.Add(data);
		}
	}

	public static List<PostSeasonMatchData> GetMatchDataList(int seriesCase)
	{
		List<PostSeasonMatchData> lst;
		return Singleton<SeasonPostSeasonTBL>.Inst.dicMatch.TryGetValue(seriesCase, out lst) ? lst : null;
	}

	public static List<PostSeasonScheduleData> GetScheduleDataList(int seriesType)
	{
		List<PostSeasonScheduleData> lst;
		return Singleton<SeasonPostSeasonTBL>.Inst.dicSchedule.TryGetValue(seriesType, out lst) ? lst : null;
	}
}
