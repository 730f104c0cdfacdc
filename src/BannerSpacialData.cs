/// <summary>
/// 스페셜 상점 알림 (제목과 남은 기간)
/// </summary>
public class BannerSpacialData
{
    public string titleName = string.Empty;
    public ExpireTimer expireTimer;
}
