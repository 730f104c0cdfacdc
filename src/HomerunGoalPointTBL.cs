using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 홈런 모드 목표 점수 단계: 최고 점수를 넘는 다음 목표 점수를 고른다.
/// </summary>
public class HomerunGoalPointTBL : Singleton<HomerunGoalPointTBL>, ITable
{
	public int length
	{
		get { return lstGoal != null ? lstGoal.Count : 0; }
	}

	List<int> lstGoal;

	public HomerunGoalPointTBL()
	{
		lstGoal = new List<int>();
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "HomerunGoalPointTBL", lstGoal.Count);
	}

	public bool Initialize()
	{
		TableReader tr = new TableReader();
		if (!tr.Open("TBL", "HomerunGoalPointTBL")) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
			lstGoal.Add(int.Parse(cols[1]));
		lstGoal.Sort();

		tr.Close();
		return true;
	}

	public void Destroy()
	{
		lstGoal.Clear();
	}

	//------------------------------------------------------------------
	/// <summary>
	/// bestPoint 보다 큰 첫 목표 점수. 모든 목표를 넘었으면 가장 높은 목표.
	/// </summary>
	static public int GetGoalPoint(int bestPoint)
	{
		List<int> goals = Singleton<HomerunGoalPointTBL>.Inst.lstGoal;
		foreach (int goal in goals)
		{
			if (bestPoint < goal)
				return goal;
		}
		return (0 < goals.Count) ? goals[goals.Count - 1] : 0;
	}
}
