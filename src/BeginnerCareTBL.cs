using System.Collections.Generic;

/// <summary>
/// 초보 배려 타구 (처음 몇 경기 동안 정해 주는 타구)
/// </summary>
public class BeginnerCareTBL : RowTBL<BeginnerCareTBL, BeginnerCareData>
{
	/// <summary>
	/// 그 종류의 줄 가운데 하나를 고른다 (없으면 null)
	/// </summary>
	static public BeginnerCareData GetRandomData(ForcedType type)
	{
		List<BeginnerCareData> list = GetDataList().FindAll(d => d.type == type);
		if (list.Count == 0)
			return null;
		return list[UnityEngine.Random.Range(0, list.Count)];
	}
}
