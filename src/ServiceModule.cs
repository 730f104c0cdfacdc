using Gong.Platform;

/// <summary>
/// 플랫폼 서비스 창구 : 로그인한 계정의 플랫폼 ID, 공지사항.
/// </summary>
public class ServiceModule : Singleton<ServiceModule>
{
	// 공지사항 배너 종류
	const int noticeBannerType = 0;

	/// <summary>
	/// 로그인한 플랫폼 계정의 ID (로그인 전이면 빈 문자열)
	/// </summary>
	public string GetPID()
	{
		GPUser user = GPSDK.getUser();
		return (user != null) ? user.uid : string.Empty;
	}

	/// <summary>
	/// 플랫폼의 공지사항 창
	/// </summary>
	public void ShowNotice()
	{
		GPSDK.ShowBanner(noticeBannerType);
	}
}
