/// <summary>
/// The volume of each sound group, 0 to 1 (group number, volume); the user's own volume setting
/// scales it.
/// </summary>
public class SoundGroupTBL : DicTBL<SoundGroupTBL, SoundGroupType, float>
{
	protected override void ReadRow(string[] cols)
	{
		SoundGroupType type = (SoundGroupType)int.Parse(cols[0]);
		dicData[type] = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture);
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
