/// <summary>
/// The steps of the login scene in their order: config check, sign-in, resource patch, data
/// load, game server connect and account login; Error ends a failed step.
/// </summary>
public enum LoginSceneSeq
{
	None = 0,

	CDNCheck,
	Authentication,
	PatchResources,
	PatchComplete,
	ServerConnect,
	GameServerLogin,

	Error,
}
