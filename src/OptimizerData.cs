/// <summary>
/// 라인업 최적화 결과 한 칸: 선수, 배치 포지션, 타순/투수 순번(lineupIndex).
/// 타자 0~8 은 타순, 9~ 는 후보. playerBase 가 null 이면 DH 없는 라인업의 빈 DH 자리.
/// </summary>
public class OptimizerData
{
    public PlayerBase playerBase { get; private set; }
    public PlayerPosition position { get; private set; }
    public int lineupIndex { get; set; }

    // R_LINEUP_OPTIMIZE 로 보내는 선수 uniqueID (빈 자리는 0)
    public int uniqueId { get { return playerBase != null ? playerBase.uniqueID : 0; } }

    // 지명타자로 들어간 선수면 1
    public byte btDH { get { return (byte)(position == PlayerPosition.DH && playerBase != null ? 1 : 0); } }

    public OptimizerData(PlayerBase playerBase, PlayerPosition position, int lineupIndex = -1)
    {
        this.playerBase = playerBase;
        this.position = position;
        this.lineupIndex = lineupIndex;
    }
}
