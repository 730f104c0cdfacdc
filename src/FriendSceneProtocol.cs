using UnityEngine;

/// <summary>
/// 친구 씬이 살아 있는 동안 받는 답. 친구 목록과 요청/수락/거절/삭제의 답은 FriendManager 에 들어가고
/// 씬이 목록을 다시 그린다. 다루지 않는 답은 GlobalProtocol 로 넘긴다 (친구 요청의 답도 그쪽이 알린다).
/// </summary>
public class FriendSceneProtocol : SceneProtocol<FriendScene>
{
	public override void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		FriendData data;
		FriendsGiftInfo giftInfo;
		switch (pType)
		{
			case PROTOCOL_TYPE.A_FRIEND_LIST:
				Net.GProtocol.OnRecv_A_FRIEND_LIST(reader);
				scene.Refresh();
				break;
			case PROTOCOL_TYPE.A_FRIEND_SEARCH:
				{
					string name = string.Empty;
					Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_SEARCH(reader, ref name);
					scene.OnSearch(result, name);
				}
				break;
			case PROTOCOL_TYPE.A_FRIEND_REQUEST:
				GlobalProtocol.OnRecvMessage(pType, reader);
				scene.Refresh();
				break;
			case PROTOCOL_TYPE.A_FRIEND_CONFIRM:
				Net.GProtocol.OnRecv_A_FRIEND_CONFIRM(reader, out data);
				scene.Refresh();
				break;
			case PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL:
				Net.GProtocol.OnRecv_A_FRIEND_REQUEST_CANCEL(reader, out data);
				scene.Refresh();
				break;
			case PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY:
				Net.GProtocol.OnRecv_A_FRIEND_REQUEST_DENY(reader, out data);
				scene.Refresh();
				break;
			case PROTOCOL_TYPE.A_FRIEND_DELETE:
				Net.GProtocol.OnRecv_A_FRIEND_DELETE(reader, out data);
				// 라인업 보기에서 지웠으면 그 창을 닫는다
				if (null != data && null != UserLineupViewBoxUI.Refresh())
					UserLineupViewBoxUI.Refresh().Shuts();
				scene.Refresh();
				break;
			case PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE:
				scene.OnMileage(Net.GProtocol.OnRecv_A_FRIEND_SEND_MILEAGE(reader, out giftInfo), giftInfo);
				break;
			case PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE:
				scene.OnMileage(Net.GProtocol.OnRecv_A_FRIEND_RECV_MILEAGE(reader, out giftInfo), giftInfo);
				break;
			case PROTOCOL_TYPE.E_EXERCISE_INVITE:
				// 친구 씬에서 받은 지명 대전 초대는 바로 수락 창으로
				GlobalProtocol.OnRecvMessage(pType, reader);
				scene.OpenInvitation();
				break;
			default:
				GlobalProtocol.OnRecvMessage(pType, reader);
				break;
		}
	}
}
