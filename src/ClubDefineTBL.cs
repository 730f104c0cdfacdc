/*
 * Holds club constants as a float array indexed by ClubDefine, filled from the first row of
 * ClubDefineTBL. Destroy leaves the values in place.
 */
using UnityEngine;

public class ClubDefineTBL : Singleton<ClubDefineTBL>, ITable
{
	float[]		data;

	public ClubDefineTBL()
	{
		// Sized to ClubDefine.Max, with every slot starting at 0 until LoadData fills it.
		data = new float[(int)ClubDefine.Max];
	}
	
	public string ToString()
	{
		return string.Format("{0}({1})", "ClubDefineTBL", data.Length);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubDefineTBL");
	}

	public void Destroy()
	{}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;
		
		string[] cols;
		// Only the first row is read, and column i goes to slot i. Columns past the end of the
		// array are logged and skipped; missing columns leave their slots at zero.
		if(tr.ReadLine(out cols))
		{
			for(int i = 0; i < cols.Length; ++i)
			{
				if(!AddData(i, float.Parse(cols[i], System.Globalization.CultureInfo.InvariantCulture)))
				{
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (ClubDefine)i);
				}
			}
		}

		tr.Close();
		return true;
	}

	bool AddData(int index, float value)
	{
		if(0 <= index && index < data.Length)
		{
			data[index] = value;
			return true;
		}
		return false;
	}

	//------------------------------------------------------------------
	static public float GetData(ClubDefine type)
	{
		if(Singleton<ClubDefineTBL>.Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<ClubDefineTBL>.Inst.ToString(), type);
			return 0f;
		}
		return Singleton<ClubDefineTBL>.Inst.data[(int)type];
	}
}
