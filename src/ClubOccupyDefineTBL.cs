using UnityEngine;

/// <summary>
/// Club occupy constants, one int per ClubOccupyDefine value and indexed by that enum (the first
/// row's columns after uID).
/// </summary>
public class ClubOccupyDefineTBL : Singleton<ClubOccupyDefineTBL>, ITable
{
	int[]		data;

	public ClubOccupyDefineTBL()
	{
		data = new int[(int)ClubOccupyDefine.Max];
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ClubOccupyDefineTBL", data.Length);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyDefineTBL");
	}

	public void Destroy()
	{}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		if(tr.ReadLine(out cols))
		{
			for(int i = 1; i < cols.Length; ++i)
			{
				if(i - 1 < data.Length) data[i - 1] = int.Parse(cols[i]);
				else Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), i - 1);
			}
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public int GetData(ClubOccupyDefine type)
	{
		if(Singleton<ClubOccupyDefineTBL>.Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<ClubOccupyDefineTBL>.Inst.ToString(), type);
			return 0;
		}
		return Singleton<ClubOccupyDefineTBL>.Inst.data[(int)type];
	}
}
