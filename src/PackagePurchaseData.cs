/// <summary>
/// 산 미션 패키지의 진행: 달성 수, 받은 보상 단계 수, 남은 기간
/// </summary>
public class PackagePurchaseData
{
    public int nMissionProductUID;
    public int nCurrentAchievementCount;
    public byte btCurrentRecvCount;
    public ExpireTimer expireTime;
    public bool isPurchased;
}
