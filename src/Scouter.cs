using System.Collections.Generic;

/// <summary>
/// 파견한 스카우터 하나 (종류는 1 부터): 파견 번호, 데려온 선수 수, 남은 시간, 데려온 선수들
/// </summary>
public class Scouter
{
    public byte btScoutKind;
    public int nScoutIndex;
    public byte btScoutCount;
    public int nExpireSecond;
    public byte IsEmpty;
    public List<ScouterPlayer> lstPlayerData = new List<ScouterPlayer>();
}
