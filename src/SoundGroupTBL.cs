using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The volume of each sound group, 0 to 1 (group number, volume); the user's own volume setting
/// scales it.
/// </summary>
public class SoundGroupTBL : Singleton<SoundGroupTBL>, ITable
{
	Dictionary<SoundGroupType, float>	dicData;

	public SoundGroupTBL()
	{
		dicData = new Dictionary<SoundGroupType, float>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "SoundGroupTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SoundGroupTBL");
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
			SoundGroupType type = (SoundGroupType)int.Parse(cols[0]);
			dicData[type] = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	/// <summary>
	/// A group missing from the table plays at full volume.
	/// </summary>
	static public float GetData(SoundGroupType type)
	{
		float val;
		return Singleton<SoundGroupTBL>.Inst.dicData.TryGetValue(type, out val) ? val : 1f;
	}
}
