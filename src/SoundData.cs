/// <summary>
/// One sound: its group and number in the group, its clip (under Resources/Sound), its volume in
/// percent of the group's, and whether it loops.
/// </summary>
public class SoundData
{
	public SoundGroupType	groupType;
	public int				playType;
	public string			filepath;
	public int				adjustVolume = 100;
	public bool				loop;
}
