using System.Collections.Generic;
using UnityEngine;

public class PlayerDefinePositionGradeData
{
	public int		minValue;		// 이 값 이상이면 이 등급
	public string	grade;			// 등급 글자 (S, A, B ...)
	public int		colorNo;		// ContentsColorTBL
	public float	alpha;
}

/// <summary>
/// Grades of a position rating (TBL/PlayerDefinePositionColorTBL: MinValue, Grade, ColorNo, Alpha in 0 to 255):
/// GetData gives the row of the highest MinValue at or under the value.
/// </summary>
public class PlayerDefinePositionColorTBL : Singleton<PlayerDefinePositionColorTBL>, ITable
{
	public int length
	{
		get { return lstData != null ? lstData.Count : 0; }
	}

	List<PlayerDefinePositionGradeData>	lstData;

	public PlayerDefinePositionColorTBL()
	{
		lstData = new List<PlayerDefinePositionGradeData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "PlayerDefinePositionColorTBL", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePositionColorTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			PlayerDefinePositionGradeData data = new PlayerDefinePositionGradeData();

			int index = 0;
			data.minValue	= int.Parse(cols[index++]);
			data.grade		= cols[index++];
			data.colorNo	= int.Parse(cols[index++]);
			data.alpha		= int.Parse(cols[index++]) / 255f;

			lstData.Add(data);
		}
		lstData.Sort((a, b) => b.minValue.CompareTo(a.minValue));

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public PlayerDefinePositionGradeData GetData(int value)
	{
		foreach (PlayerDefinePositionGradeData data in Singleton<PlayerDefinePositionColorTBL>.Inst.lstData)
		{
			if (data.minValue <= value)
				return data;
		}
		return null;
	}
}
