using UnityEngine;
using System;

/// <summary>
/// Root of the versus scene. The game mode screen loads it with the mode as sub scene (Action,
/// Simulation); an accepted friendly invitation loads it with 3, the friendly match room. It sets
/// the mode on VersusManager and asks the server for the mode's info.
/// </summary>
public class VersusScene : SceneRoot<VersusSceneProtocol, VersusSceneUI>
{
	// 친선전 방 (초대 수락 후)
	public const int FriendlyRoom = 3;

	public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

	public Versus.eModeType modeType { get; private set; }

	protected override bool isCleanUIs { get { return true; } }

	protected override void OnInitialize()
	{
		if (null != sceneUI)
		{
			sceneUI.onHistory = OnHistory;
			sceneUI.onStart = OnStart;
		}
	}

	/// <summary>
	/// The mode's info (rank, point, this week's records, rankers) as the server last sent it; the
	/// last season's result and reward, when one came, in the weekly reward box.
	/// </summary>
	public void Refresh()
	{
		if (null != sceneUI && modeType != Versus.eModeType.Friendly)
			sceneUI.Apply(new VersusMode.SetInfo(modeType));

		VersusInfo info = versusMgr.GetVersusInfo(modeType);
		if (versusMgr.tempVsReward && info != null && info.resultInfo != null)
		{
			versusMgr.tempVsReward = false;
			VersusWeeklyRewardBoxUI.Open(info);
			MainTopUI.RefreshMyMoney();
		}
	}

	void OnHistory()
	{
		Net.GProtocol.OnSend_R_VERSUS_HISTORY(modeType);
	}

	/// <summary>
	/// Asks for a match of the mode with its roster, innings and rule; the server answers with
	/// the match it found (E_VERSUS_MATCHING).
	/// </summary>
	void OnStart()
	{
		VersusInfo info = versusMgr.GetVersusInfo(modeType);
		if (null != info)
			Net.GProtocol.OnSend_R_VERSUS_JOIN(info.setInfo);
	}

	/// <summary>
	/// A match was found: the match server it is played on is joined with the match's number; its
	/// answers go to VersusMatchProtocol until the match scene takes them.
	/// </summary>
	public void OnMatched()
	{
		NetworkManager netMgr = Singleton<NetworkManager>.Inst;
		netMgr.UpdateServerInfo(SERVER_TYPE.ASERVER, versusMgr.matchNetIP, versusMgr.matchNetPort);
		netMgr.ConnectToServerEx(OnMatchServerConnect, SERVER_TYPE.ASERVER);
		netMgr.CallBackRecvAx(VersusMatchProtocol.OnRecvMessageAx);
	}

	void OnMatchServerConnect(NetworkResult result)
	{
		if (!result.bResult)
		{
			MessageUI.Active(912104, 1.5f, true);
			return;
		}
		Net.GProtocol.OnSend_R_USER_JOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket);
	}

	public override bool OnBack()
	{
		// 친선전 대기 중이면 서버에 대기를 물리고 그 답에 나간다 (못 보내면 대기를 풀고 바로)
		if (versusMgr.status == Versus.eStatus.FriendlyWait)
		{
			if (Net.GProtocol.OnSend_R_VERSUS_CANCEL().isOK)
				return true;
			versusMgr.OnStatus(Versus.eStatus.None);
		}

		return base.OnBack();
	}

	/// <summary>
	/// The wait taken back (A_VERSUS_CANCEL): out of the match server, and back.
	/// </summary>
	public void OnCanceled()
	{
		versusMgr.OnStatus(Versus.eStatus.None);
		Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
		base.OnBack();
	}

	public override bool OnMove(int subScene)
	{
		modeType = (subScene == FriendlyRoom || subScene < 0 || (int)Versus.eModeType.Max <= subScene)
			? Versus.eModeType.Friendly : (Versus.eModeType)subScene;

		versusMgr.SetModeType(modeType);
		AppScene.Change(subScene);
		Initialize("Versus/VersusSceneUI");

		MainTopUI.Active(true);
		MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);

		Net.GProtocol.OnSend_R_VERSUS_INFO(modeType);
		// 경기를 마치고 돌아왔으면 경기 서버를 떠난다
		if (Singleton<NetworkManager>.Inst.Connected(SERVER_TYPE.ASERVER))
			VersusMatchProtocol.OnMatchEnd();
		return true;
	}
}
