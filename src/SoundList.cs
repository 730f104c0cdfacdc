using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sounds by group and number, read from a sound table file (TBL/name): group, play type, clip
/// path, volume in percent, loop (1 or 0).
/// </summary>
public class SoundList
{
	Dictionary<long, SoundData> dicSound = new Dictionary<long, SoundData>();

	public string name { get; private set; }
	public int Count { get { return dicSound.Count; } }

	/// <summary>
	/// isLoad true reads the file at once.
	/// </summary>
	public SoundList(string name, bool isLoad)
	{
		this.name = name;
		if (isLoad)
			Load(name, true);
	}

	static long Key(SoundGroupType groupType, int playType)
	{
		return ((long)groupType << 32) | (uint)playType;
	}

	public bool Load(string file, bool isLog)
	{
		name = file;

		TableReader tr = new TableReader();
		if (!tr.Open("TBL", file, isLog)) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
		{
			SoundData data = new SoundData();

			int index = 0;
			data.groupType		= (SoundGroupType)int.Parse(cols[index++]);
			data.playType		= int.Parse(cols[index++]);
			data.filepath		= cols[index++];
			data.adjustVolume	= int.Parse(cols[index++]);
			data.loop			= 0 < int.Parse(cols[index++]);

			dicSound[Key(data.groupType, data.playType)] = data;
		}

		tr.Close();
		return true;
	}

	public void Clear()
	{
		dicSound.Clear();
	}

	public SoundData GetSound(SoundGroupType groupType, int playType)
	{
		SoundData data;
		return dicSound.TryGetValue(Key(groupType, playType), out data) ? data : null;
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", name, dicSound.Count);
	}
}
