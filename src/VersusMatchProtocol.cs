using Net;

/// <summary>
/// 대전 경기 서버(ASERVER)에서 받는 답. 입장(A_USER_JOIN)하면 두 팀의 경기 데이터가 대전 매니저에
/// 들어오고, 내 쪽이 준비되었음(N_MATCH_STATUS Ready)을 알린다. 서버가 경기를 끝까지 치르면 점수
/// (E_MATCH_GAME_SCORE)와 끝(E_MATCH_STATUS End)이 온다 : 경기 서버를 떠나고 게임 서버에 모드의
/// 정보와 전적을 다시 물어 대전 화면이 결과를 보여준다.
/// </summary>
public static class VersusMatchProtocol
{
	static VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

	// 마지막 경기의 점수
	public static int awayScore { get; private set; }
	public static int homeScore { get; private set; }

	public static void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE_AX.A_USER_JOIN:
				if (GProtocol.OnRecv_A_USER_JOIN(reader).isOK)
					GProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.Ready);
				break;

			case PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE:
				awayScore = reader.ReadByte();
				homeScore = reader.ReadByte();
				break;

			case PROTOCOL_TYPE_AX.E_MATCH_STATUS:
				{
					Match.MatchStatus status;
					GProtocol.OnRecv_E_MATCH_STATUS(reader, out status);
					if (status == Match.MatchStatus.End)
						OnMatchEnd();
				}
				break;

			default:
				GlobalProtocol.OnRecvMessageAX(pType, reader);
				break;
		}
	}

	static void OnMatchEnd()
	{
		Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
		GProtocol.OnSend_R_VERSUS_INFO(versusMgr.curModeType);
		GProtocol.OnSend_R_VERSUS_HISTORY(versusMgr.curModeType);
	}
}
