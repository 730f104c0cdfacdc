using Net;

/// <summary>
/// 대전 경기 서버(ASERVER)에서 대전 화면이 받는 답. 입장(A_USER_JOIN)하면 두 팀의 경기 데이터가 대전 매니저에
/// 들어오고, 내 쪽이 준비되었음(N_MATCH_STATUS Ready)을 알린다. 방의 모두가 준비되면 서버가 Ready 를 알리고
/// 경기 씬에서 경기를 치른다 (경기 중의 메시지는 경기의 MatchProtocol 이 받는다). 경기를 마치고 대전 화면에
/// 돌아오면 경기 서버를 떠나고 모드의 전적을 다시 묻는다.
/// </summary>
public static class VersusMatchProtocol
{
	static VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

	public static void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE_AX.A_USER_JOIN:
				if (GProtocol.OnRecv_A_USER_JOIN(reader).isOK)
					GProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.Ready);
				break;

			case PROTOCOL_TYPE_AX.E_MATCH_STATUS:
				{
					Match.MatchStatus status;
					GProtocol.OnRecv_E_MATCH_STATUS(reader, out status);
					if (status == Match.MatchStatus.Ready)
						AppScene.Load(SceneType.GamePlayScene);
				}
				break;

			default:
				GlobalProtocol.OnRecvMessageAX(pType, reader);
				break;
		}
	}

	/// <summary>
	/// 경기를 마치고 대전 화면으로 돌아왔다 : 경기 서버를 떠나고 전적을 다시 묻는다 (모드의 정보는 대전 화면이 묻는다).
	/// </summary>
	public static void OnMatchEnd()
	{
		Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
		GProtocol.OnSend_R_VERSUS_HISTORY(versusMgr.curModeType);
	}
}
