using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 장비 등급 하나: 번호, 이름, 다음 등급 (0 이면 최고 등급이라 초월 불가).
/// </summary>
public class EquipGradeData
{
	public int				gradeNo;
	public string			gradeName;
	public int				gradeEquipNext;
}

/// <summary>
/// 장비 등급 테이블 (gradeNo 로 찾음).
/// </summary>
public class EquipGradeTBL : Singleton<EquipGradeTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, EquipGradeData>	dicData;

	public EquipGradeTBL()
	{
		dicData = new Dictionary<int, EquipGradeData>();
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "EquipGradeTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "EquipGradeTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			EquipGradeData data = new EquipGradeData();

			int index = 0;
			data.gradeNo		= int.Parse(cols[index++]);
			data.gradeName		= cols[index++];
			data.gradeEquipNext	= int.Parse(cols[index++]);

			dicData.Add(data.gradeNo, data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public EquipGradeData GetData(int gradeNo)
	{
		EquipGradeData val = null;
		if(!Singleton<EquipGradeTBL>.Inst.dicData.TryGetValue(gradeNo, out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: EquipGradeTBL ({0})", gradeNo);
			return null;
		}
		return val;
	}
}
