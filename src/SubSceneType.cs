/// <summary>
/// Sub scene numbers that AppScene.Load hands to a scene and that several scenes share: Default
/// is a scene's first sub scene.
/// </summary>
public enum SubSceneType
{
	Default = 0,
	Equipment = 3,		// team manage: 1 and 2 are the rosters (TeamManageSubScene.Type)
}
