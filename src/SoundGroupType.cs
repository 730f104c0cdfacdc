/// <summary>
/// Sound groups: each has its own volume (SoundGroupTBL) and its own numbering of sounds
/// (SoundListTBL: the group's play type).
/// </summary>
public enum SoundGroupType
{
	BGM = 0,
	UI,
	Effect,
	Cheer,
	Commentary,
}
