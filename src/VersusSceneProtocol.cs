using UnityEngine;
using Net;

/// <summary>
/// While the versus scene is alive it owns the network receive callback: the mode's info and
/// match history refresh the versus screen, the last season's result and reward is kept for it;
/// anything else goes to GlobalProtocol.
/// </summary>
public class VersusSceneProtocol : SceneProtocol<VersusScene>
{
	public override void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_VERSUS_INFO:		OnRecv_A_VERSUS_INFO(reader);		break;
			case PROTOCOL_TYPE.A_VERSUS_HISTORY:	OnRecv_A_VERSUS_HISTORY(reader);	break;
			case PROTOCOL_TYPE.A_VERSUS_JOIN:		OnRecv_A_VERSUS_JOIN(reader);		break;
			case PROTOCOL_TYPE.A_VERSUS_CANCEL:		OnRecv_A_VERSUS_CANCEL(reader);		break;
			case PROTOCOL_TYPE.E_VERSUS_MATCHING:	OnRecv_E_VERSUS_MATCHING(reader);	break;
			case PROTOCOL_TYPE.E_VERSUS_REWARD_RESULT:	OnRecv_E_VERSUS_REWARD_RESULT(reader);	break;
			default:								GlobalProtocol.OnRecvMessage(pType, reader);	break;
		}
	}

	void OnRecv_A_VERSUS_INFO(PacketRead reader)
	{
		GProtocol.OnRecv_A_VERSUS_INFO(reader);
		if (scene != null) scene.Refresh();
	}

	// 0 : 매칭 대기, 그 밖은 신청 실패 (입장권 없음 등)
	void OnRecv_A_VERSUS_JOIN(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_VERSUS_JOIN(reader);
		if (!result.isOK)
			MessageUI.Active(912031, 1.5f);
	}

	// 0 : 대기하던 경기를 물렸다, 1 : 물릴 경기가 없었다 (어느 쪽이든 나간다)
	void OnRecv_A_VERSUS_CANCEL(PacketRead reader)
	{
		GProtocol.OnRecv_A_VERSUS_CANCEL(reader);
		if (scene != null) scene.OnCanceled();
	}

	void OnRecv_E_VERSUS_MATCHING(PacketRead reader)
	{
		int eventType;
		GProtocol.OnRecv_E_VERSUS_MATCHING(reader, out eventType);
		if (scene != null && eventType == 0)
			scene.OnMatched();
	}

	// 지난 시즌(주)의 결과와 보상 : 모드의 정보가 오면 대전 화면이 보상 창을 연다
	void OnRecv_E_VERSUS_REWARD_RESULT(PacketRead reader)
	{
		GProtocol.OnRecv_E_VERSUS_REWARD_RESULT(reader);
		Singleton<VersusManager>.Inst.tempVsReward = true;
	}

	void OnRecv_A_VERSUS_HISTORY(PacketRead reader)
	{
		Versus.eModeType modeType;
		GProtocol.OnRecv_A_VERSUS_HISTORY(reader, out modeType);
		if (scene != null) scene.Refresh();
	}
}
