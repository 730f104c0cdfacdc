using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 친구 씬 : 메인 메뉴(친구)와 게임 모드(친선 대결)가 부른다. 들어오면 서버에 친구 목록을 받아
/// 종류별(친구, 보낸 요청, 받은 요청, 추천)로 보여 주고, 이름 검색과 친구 요청, 받은 요청의 수락/거절,
/// 보낸 요청 취소, 친구 삭제와 라인업 보기(거기서 지명 대전 신청), 마일리지 보내기/받기를 한다. 받은 지명 대전 초대는 수락 창으로 보여 준다.
/// </summary>
public class FriendScene : SceneRoot<FriendSceneProtocol, FriendSceneUI>
{
	FriendManager friendMgr { get { return Singleton<FriendManager>.Inst; } }

	public FriendType listType { get; private set; }

	protected override bool isCleanUIs { get { return true; } }

	protected override void OnInitialize()
	{
		sceneUI.scene = this;

		MainTopUI.Active(true);
	}

	public override bool OnMove(int subScene)
	{
		Initialize("Friend/FriendSceneUI");

		listType = (subScene < 0 || (int)FriendType.Max <= subScene) ? FriendType.Accept : (FriendType)subScene;
		Net.GProtocol.OnSend_R_FRIEND_LIST();
		OpenInvitation();
		return true;
	}

	/// <summary>
	/// 받은 지명 대전 초대(친구 버튼의 표시)가 있으면 수락 창을 연다 : 수락하면 친선전의 로스터로 응하고, 거절하면 초대한 친구에게 알린다.
	/// </summary>
	public void OpenInvitation()
	{
		VersusInvitation invitation = Singleton<VersusManager>.Inst.vsInvitation;
		if (!invitation.isActive)
			return;
		FriendMatchAcceptBoxUI box = FriendMatchAcceptBoxUI.Open(invitation.userName, invitation.TeamNo);
		if (null != box)
			box.onConfirm = OnInvitation;
	}

	void OnInvitation(bool accept)
	{
		VersusManager versusMgr = Singleton<VersusManager>.Inst;
		if (accept)
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_JOIN(versusMgr.vsFriendly.playRoster);
		else
			Singleton<DataGlobalProtocol>.Inst.OnSend_N_EXERCISE_INVITE_DENY();
		versusMgr.vsInvitation.Break();
		MainBottomUI.OnActiveFriendButton(false);
	}

	/// <summary>
	/// 목록 탭
	/// </summary>
	public void ChangeList(FriendType type)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		listType = type;
		Refresh();
	}

	public void Refresh()
	{
		if (null != sceneUI)
			sceneUI.Apply(listType, friendMgr.GetFriends(listType));
	}

	#region Request
	public void Search(string name)
	{
		if (!string.IsNullOrEmpty(name))
			Net.GProtocol.OnSend_R_FRIEND_SEARCH(name);
	}

	public void Request(string name)
	{
		if (!string.IsNullOrEmpty(name))
			Net.GProtocol.OnSend_R_FRIEND_REQUEST(name);
	}

	/// <summary>
	/// 고른 친구에게 할 일은 목록 종류로 정해진다: 받은 요청은 수락, 보낸 요청은 취소, 친구는 라인업 보기.
	/// </summary>
	public void Confirm(FriendData data)
	{
		if (null == data)
			return;
		switch (listType)
		{
			case FriendType.Respond:	Net.GProtocol.OnSend_R_FRIEND_CONFIRM((byte)data.friendDivision, data.friendIndex); break;
			case FriendType.Request:	Net.GProtocol.OnSend_R_FRIEND_REQUEST_CANCEL((byte)data.friendDivision, data.friendIndex); break;
			case FriendType.Recommend:	Request(data.friendName); break;
			case FriendType.Accept:		Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(data.friendIndex, (byte)data.friendDivision); break;
		}
	}

	/// <summary>
	/// 받은 요청은 거절, 친구는 삭제.
	/// </summary>
	public void Refuse(FriendData data)
	{
		if (null == data)
			return;
		switch (listType)
		{
			case FriendType.Respond:	Net.GProtocol.OnSend_R_FRIEND_REQUEST_DENY((byte)data.friendDivision, data.friendIndex); break;
			case FriendType.Accept:		Net.GProtocol.OnSend_R_FRIEND_DELETE((byte)data.friendDivision, data.friendIndex); break;
		}
	}

	/// <summary>
	/// 오늘 보낼 수 있는(받을 수 있는) 친구 모두에게 마일리지를 보낸다(받는다).
	/// </summary>
	public void Mileage(bool isSend)
	{
		List<FriendData> lst = friendMgr.GetFriends(FriendType.Accept).friends.FindAll(x => isSend ? x.isSendOK : x.isRecvOK);
		// 보낼(받을) 친구가 없으면 보내지 않는다 (OnSend 가 거른다)
		if (isSend)
			Net.GProtocol.OnSend_R_FRIEND_SEND_MILEAGE(lst);
		else
			Net.GProtocol.OnSend_R_FRIEND_RECV_MILEAGE(lst);
	}
	#endregion

	#region Answer
	public void OnSearch(Net.Result result, string name)
	{
		if (result.isOK)
		{
			if (null != sceneUI)
				sceneUI.ApplySearch(name);
		}
		else
		{
			//"961015" = "해당 유저를 찾을 수 없습니다."
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961015));
		}
	}

	public void OnMileage(Net.Result result, FriendsGiftInfo giftInfo)
	{
		if (result.isOK && null != giftInfo)
		{
			Singleton<UserBase>.Inst.SetMoney(E_GAME_MONEY.eGM_MILEAGE, giftInfo.remainMileage);
			MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);
		}
		Refresh();
	}
	#endregion
}
