/// <summary>
/// The sign-in services an account can be linked to; the numbers are the platform SDK's own
/// (Gong.Platform.ePlatformType).
/// </summary>
public enum AUTH_PLATFORM
{
	Facebook	= 0,
	Google		= 1,
	GooglePlay	= 1001,
}
