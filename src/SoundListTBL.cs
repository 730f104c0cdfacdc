/// <summary>
/// The game's sounds by group and number (TBL/SoundListTBL, read through SoundList).
/// </summary>
public class SoundListTBL : Singleton<SoundListTBL>, ITable
{
	SoundList lstSound = new SoundList("SoundListTBL", false);

	public override string ToString()
	{
		return lstSound.ToString();
	}

	public bool Initialize()
	{
		return lstSound.Load("SoundListTBL", true);
	}

	public void Destroy()
	{
		lstSound.Clear();
	}

	//------------------------------------------------------------------

	/// <summary>
	/// Null when the table has no such sound.
	/// </summary>
	static public SoundData GetSound(SoundGroupType groupType, int playType)
	{
		return Singleton<SoundListTBL>.Inst.lstSound.GetSound(groupType, playType);
	}
}
