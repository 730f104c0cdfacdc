using UnityEngine;

/// <summary>
/// 홈런 모드 씬이 살아 있는 동안 받는 답 : 모드 정보와 티켓은 HomerunManager 에 들어가고 씬이 다시 그린다.
/// 시작의 답이 받아 주면 경기로 가고, 끝의 답은 결과와 보상을 보여 준다. 다루지 않는 답은 GlobalProtocol 로.
/// </summary>
public class HomerunSceneProtocol : SceneProtocol<HomerunScene>
{
	public override void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_HOMERUNMODE_INFO:
				Net.GProtocol.OnRecv_A_HOMERUNMODE_INFO(reader);
				scene.Refresh();
				break;
			case PROTOCOL_TYPE.A_HOMERUNMODE_TICKET:
				Net.GProtocol.OnRecv_A_HOMERUNMODE_TICKET(reader);
				scene.Refresh();
				break;
			case PROTOCOL_TYPE.A_HOMERUNMODE_START:
				{
					Net.Result result = Net.GProtocol.OnRecv_A_HOMERUNMODE_START(reader);
					if (result.isOK)
						scene.OnMatchStart();
					else
						MessageUI.Active(Manage.Utility.GetString(912104), 1.5f, true);
				}
				break;
			case PROTOCOL_TYPE.A_HOMERUNMODE_END:
				{
					Homerun.ResultInfo resultInfo = null;
					Homerun.RewardInfo rewardInfo = null;
					scene.OnMatchEnd(Net.GProtocol.OnRecv_A_HOMERUNMODE_END(reader, ref resultInfo, ref rewardInfo));
				}
				break;
			default:
				GlobalProtocol.OnRecvMessage(pType, reader);
				break;
		}
	}
}
