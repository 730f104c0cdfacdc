using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sounds by group and number, read from a sound table file (TBL/name): group, play type, clip
/// path, volume in percent, loop (1 or 0).
/// </summary>
public class SoundList : TableList
{
	Dictionary<long, SoundData> dicSound = new Dictionary<long, SoundData>();

	public override int Count { get { return dicSound.Count; } }

	public SoundList(string name, bool isLoad) : base(name, isLoad)
	{}

	static long Key(SoundGroupType groupType, int playType)
	{
		return ((long)groupType << 32) | (uint)playType;
	}

	protected override void ReadRow(string[] cols)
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

	public override void Clear()
	{
		dicSound.Clear();
	}

	public SoundData GetSound(SoundGroupType groupType, int playType)
	{
		SoundData data;
		return dicSound.TryGetValue(Key(groupType, playType), out data) ? data : null;
	}
}
