using System;
using System.Collections.Generic;

/// <summary>
/// 선수 시너지 (PlayerSynergyTBL 의 한 줄): 정해진 선수들 중 lstCount 명 이상이 라인업에 있으면
/// skillUID 스킬이 발동한다. playerCount/usableSynergy 는 마지막으로 본 라인업의 결과이다.
/// </summary>
public class SynergyData
{
    public int uID;
    public int nameNO;
    public int skillUID;

    /// <summary>
    /// 시너지에 드는 선수들
    /// </summary>
    public List<Synergy.PlayerInfo> lstPlayers = new List<Synergy.PlayerInfo>();

    /// <summary>
    /// 발동에 필요한 선수 수
    /// </summary>
    public int lstCount;

    public int playerCount;
    public bool usableSynergy;

    /// <summary>
    /// 이 선수가 시너지에 드는 선수인지
    /// </summary>
    public bool IsSatisfy(PlayerBase player)
    {
        return lstPlayers.Exists(x => x.playerID == player.playerID);
    }
}
