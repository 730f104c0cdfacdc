/// <summary>
/// 받은 명예의 전당 순위표가 어떤 표인지 (종류, 기록 종류, 주차)
/// </summary>
public class HofRankTypeInfo
{
    public HallofFameManager.TYPE type;
    public int subType;
    public int weekly;
}
