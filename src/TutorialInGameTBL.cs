/*
 * Loads tutorial match start states, one TutorialInGameData per row, keyed by the row's first team
 * ID. Each row gives 16 integers: both team IDs, both scores, the inning and half, the count, a
 * runner value, and per-team pitcher, batter and condition. GetData looks up that key and logs an
 * error before returning null when the key is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialInGameData
{
	public int[] TeamID = new int[2];		// 팀 ID
	public int[] Score = new int[2];		// 점수
	/// <summary>
	/// LoadData overwrites these defaults of 1 for every loaded row, so they only hold for
	/// instances not built from the table.
	/// </summary>
	public int StartInning = 1;				// 시작 이닝
	public int Starthalf = 1;				// 시작 초말
	public int StrikeCount;					// 스트라이크 수
	public int BallCount;					// 볼 수
	public int OutCount;					// 아웃 카운트
	public int Runner;						// 주자 플래그
	public int[] Pitcher = new int[2];		// 당시 투수 타순
	public int[] Batter = new int[2];		// 당시 타자 타순
	public int[] Condition = new int[2];	// 현재 선수 컨디션
}

// 경기 - 시작 정보
public class TutorialInGameTBL : Singleton<TutorialInGameTBL>, ITable
{
	Dictionary<int, TutorialInGameData> dicData = new Dictionary<int, TutorialInGameData>();

	public string ToString()
	{
		return string.Format("TutorialInGameTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInGameTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false) return false;

		string[] row;
		while (reader.ReadLine(out row))
		{
			TutorialInGameData data	= new TutorialInGameData();
			int col = 0;

			data.TeamID[0]			= int.Parse(row[col++]);
			data.TeamID[1]			= int.Parse(row[col++]);
			data.Score[0]			= int.Parse(row[col++]);
			data.Score[1]			= int.Parse(row[col++]);
			data.StartInning		= int.Parse(row[col++]);
			data.Starthalf		= int.Parse(row[col++]);
			data.StrikeCount		= int.Parse(row[col++]);
			data.BallCount			= int.Parse(row[col++]);
			data.OutCount			= int.Parse(row[col++]);
			data.Runner				= int.Parse(row[col++]);
			data.Pitcher[0]			= int.Parse(row[col++]);
			data.Pitcher[1]			= int.Parse(row[col++]);
			data.Batter[0]			= int.Parse(row[col++]);
			data.Batter[1]			= int.Parse(row[col++]);
			data.Condition[0]		= int.Parse(row[col++]);
			data.Condition[1]		= int.Parse(row[col++]);

			// Keyed by TeamID[0] alone, so two rows with the same first team ID make
			// Dictionary.Add throw ArgumentException.
			dicData.Add(data.TeamID[0], data);
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// The argument is matched against TeamID[0], the key LoadData used.
	/// </summary>
	public static TutorialInGameData GetData(int groupID)
	{
		TutorialInGameData data = null;
		if (Inst.dicData.TryGetValue(groupID, out data) == false)
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), groupID);
		return data;
	}
}
