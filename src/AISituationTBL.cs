using System.Collections.Generic;

/// <summary>
/// AI 상황 테이블. 한 줄에 id, 주자 상태(BaseRunnerState 이름 또는 -1), 아웃, 볼, 스트라이크, 점수 상황, 점수차 최소, 최대.
/// -1 은 아무 값이나 맞는다.
/// </summary>
public class AISituationTBL : ListTBL<AISituationTBL, AISituationData>
{
	/// <summary>
	/// 점수 상황: 0 동점, 1 이기는 중, 2 지는 중
	/// </summary>
	public enum ScoreType
	{
		Any = -1,
		Draw = 0,
		Win,
		Lose,
	}

	Dictionary<int, AISituationData> dicData = new Dictionary<int, AISituationData>();

	public override void Destroy()
	{
		base.Destroy();
		dicData.Clear();
	}

	protected override void ReadRow(string[] cols)
	{
		AISituationData data = new AISituationData();
		data.id = int.Parse(cols[0]);
		BaseRunnerState state;
		data.runnerState = System.Enum.TryParse(cols[1], out state) ? state : (BaseRunnerState)(-1);
		data.outCount = int.Parse(cols[2]);
		data.ballCount = int.Parse(cols[3]);
		data.strikeCount = int.Parse(cols[4]);
		data.scoreType = (ScoreType)int.Parse(cols[5]);
		data.scoreUnitMin = int.Parse(cols[6]);
		data.scoreUnitMax = int.Parse(cols[7]);

		lstData.Add(data);
		dicData[data.id] = data;
	}

	static public AISituationData GetData(int id)
	{
		AISituationData data;
		if (Singleton<AISituationTBL>.Inst.dicData.TryGetValue(id, out data))
			return data;
		return null;
	}

	static bool IsMatch(int dataValue, int value)
	{
		return dataValue == -1 || dataValue == value;
	}

	/// <summary>
	/// 상황에 맞는 첫 줄 (없으면 null). 점수차는 최소~최대 사이.
	/// </summary>
	static public AISituationData GetData(BaseRunnerState runnerState, int outCount, int ballCount, int strikeCount, int scoreType, int scoreGap)
	{
		foreach (AISituationData data in Singleton<AISituationTBL>.Inst.lstData)
		{
			if (!IsMatch((int)data.runnerState, (int)runnerState)) continue;
			if (!IsMatch(data.outCount, outCount)) continue;
			if (!IsMatch(data.ballCount, ballCount)) continue;
			if (!IsMatch(data.strikeCount, strikeCount)) continue;
			if (!IsMatch((int)data.scoreType, scoreType)) continue;
			if (scoreGap < data.scoreUnitMin || data.scoreUnitMax < scoreGap) continue;
			return data;
		}
		return null;
	}
}
