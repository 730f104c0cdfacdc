using System.Collections.Generic;

/// <summary>
/// 홈런 모드 목표 점수 단계: 최고 점수를 넘는 다음 목표 점수를 고른다.
/// </summary>
public class HomerunGoalPointTBL : ListTBL<HomerunGoalPointTBL, int>
{
	protected override void ReadRow(string[] cols)
	{
		lstData.Add(int.Parse(cols[1]));
	}

	protected override void Loaded()
	{
		lstData.Sort();
	}

	//------------------------------------------------------------------
	/// <summary>
	/// bestPoint 보다 큰 첫 목표 점수. 모든 목표를 넘었으면 가장 높은 목표.
	/// </summary>
	static public int GetGoalPoint(int bestPoint)
	{
		List<int> goals = Singleton<HomerunGoalPointTBL>.Inst.lstData;
		foreach (int goal in goals)
		{
			if (bestPoint < goal)
				return goal;
		}
		return (0 < goals.Count) ? goals[goals.Count - 1] : 0;
	}
}
