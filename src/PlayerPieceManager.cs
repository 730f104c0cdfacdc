using System;
using System.Collections.Generic;

/// <summary>
/// 선수 조각 이벤트와 영입 로비의 조각 정보
/// </summary>
public class PlayerPieceManager : Singleton<PlayerPieceManager>
{
    public PlayerPiece.PlayerPieceData playerPieceData { get; private set; }
    public PlayerPiece.PieceLobbyInfo pieceLobbyInfo { get; private set; }

    /// <summary>
    /// 교환 확인 창을 띄운 칸 (확인 콜백은 메시지 ID 만 받는다)
    /// </summary>
    public byte selectedPlayerPieceSlotNo { get; set; }

    public void SetPlayerPieceData(PlayerPiece.PlayerPieceData data)
    {
        // 오늘 모은 조각 수와 하루 최대 조각 수는 로비에서 받은 값을 이어받는다.
        if (pieceLobbyInfo != null)
        {
            data.todayPiece = pieceLobbyInfo.exchangeCount;
            if (data.todayMaxPiece == 0)
                data.UpdateTodayMaxPiece(pieceLobbyInfo.todayMaxPiece);
        }
        playerPieceData = data;
    }

    public void SetPieceLobbyInfo(PlayerPiece.PieceLobbyInfo info)
    {
        pieceLobbyInfo = info;
        if (playerPieceData != null)
        {
            playerPieceData.todayPiece = info.exchangeCount;
            playerPieceData.UpdateTodayMaxPiece(info.todayMaxPiece);
        }
    }

    /// <summary>
    /// 오늘 교환한 수 (교환의 답): 조각 화면과 로비의 값
    /// </summary>
    public void SetTodayPiece(int count)
    {
        if (pieceLobbyInfo != null)
            pieceLobbyInfo.exchangeCount = count;
        if (playerPieceData != null)
            playerPieceData.todayPiece = count;
    }

    /// <summary>
    /// 오늘 하루 최대 조각 수를 더 늘릴 수 있는지 (하루 한 번, 늘리는 양은 ManagePieceAddTBL)
    /// </summary>
    public bool IsEnableMaxPieceExpand()
    {
        return playerPieceData != null && playerPieceData.todayMaxAddPiece < ManagePieceAddTBL.GetPieceAddValue();
    }
}
