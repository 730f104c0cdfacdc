using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 시즌 난이도별 행동력 보상 단계: 행동력이 단계 점수에 이르면 그 단계의 아이템을 받는다.
/// </summary>
public class SeasonActionPointRewardData
{
	public struct Step
	{
		public int actionPoint;
		public ItemUnit rewardItem;
	}

	public int level;
	public List<Step> steps = new List<Step>();

	/// <summary>
	/// index 번째 단계(없으면 빈 단계).
	/// </summary>
	public Step GetRewardStep(int index)
	{
		if (index < 0 || steps.Count <= index)
			return new Step();
		return steps[index];
	}

	/// <summary>
	/// 유저 행동력으로 받은 index 번째 보상: 아직 이르지 못한 단계는 빈 아이템.
	/// </summary>
	public Step GetRewardStep(int index, int userActionPoint)
	{
		Step step = GetRewardStep(index);
		if (userActionPoint < step.actionPoint)
			step.rewardItem = new ItemUnit();
		return step;
	}

	public int GetMaxActionPoint()
	{
		int max = 0;
		foreach (Step step in steps)
			max = Mathf.Max(max, step.actionPoint);
		return max;
	}
}

public class SeasonActionPointRewardTBL : DicTBL<SeasonActionPointRewardTBL, int, SeasonActionPointRewardData>
{
	// level, actionPoint, itemID, itemCount (한 줄에 한 단계, 점수 순)
	protected override void ReadRow(string[] cols)
	{
		int level = int.Parse(cols[0]);
		SeasonActionPointRewardData data;
		if (!dicData.TryGetValue(level, out data))
		{
			data = new SeasonActionPointRewardData();
			data.level = level;
			dicData.Add(level, data);
		}

		SeasonActionPointRewardData.Step step = new SeasonActionPointRewardData.Step();
		step.actionPoint = int.Parse(cols[1]);
		step.rewardItem = new ItemUnit(int.Parse(cols[2]), int.Parse(cols[3]));
		data.steps.Add(step);
	}

	//------------------------------------------------------------------
	static public SeasonActionPointRewardData GetData(int level)
	{
		return Find(level, true);
	}
}
