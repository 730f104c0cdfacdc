using System.Collections.Generic;
using TurnVersus;

/// <summary>
/// 턴 대전 경기 중 서버에 보내는 알림. 경기 씬은 내 공격 반 이닝 하나를 하고 끝난다(GameEnd) : 그 때
/// 반 이닝의 기록(N_TURNVERSUS_MATCH_TURN_END)과 이닝 끝(R_TURNVERSUS_MATCH_INNING_END)을 보내고,
/// 답(A_TURNVERSUS_MATCH_INNING_END)을 받으면 이 차례의 보상을 보인 뒤 턴 대전의 결과로 돌아간다.
/// GameKeeper 의 전송 자리에 걸어 두면 경기 쪽이 때마다 부른다.
/// </summary>
public static class TurnVersusMatchProtocol
{
	static Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	static TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }

	public static void Apply()
	{
		Match.GameKeeper.onSendTurnEnd = null;
		Match.GameKeeper.onSendGameEnd = OnSend_TurnEnd;
		Match.GameKeeper.onSendInningChange = null;
		Match.GameKeeper.onSendPlayerChange = OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE;
	}

	/// <summary>
	/// 반 이닝의 기록과 이닝 끝을 보낸다. 보냈으면 true.
	/// </summary>
	public static bool OnSend_TurnEnd()
	{
		if (null == gameMgr || null == gameMgr.gameKeeper)
			return false;
		if (!Net.GProtocol.OnSend_N_TURNVERSUS_MATCH_TURN_END(gameMgr.gameKeeper).isOK)
			return false;
		return Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_INNING_END((uint)gameMgr.gameKeeper.gameNo, gameMgr).isOK;
	}

	public static bool OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(bool isAway, List<Match.ChangeData> changeList)
	{
		return Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(isAway, changeList).isOK;
	}

	/// <summary>
	/// 경기 중 받는 턴 대전의 답. 다룬 답이면 true. 이닝 끝의 답은 보상을 보이고 내 차례를 끝낸다 :
	/// 턴 대전 씬의 결과 화면으로 돌아간다.
	/// </summary>
	public static bool OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END:
				{
					MatchReward reward = null;
					Net.Result result = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_INNING_END(reader, ref reward);
					if (result.isOK && null != gameMgr)
					{
						// 내 차례(내 공격 반 이닝)가 끝나 경기 끝(GameEnd)에 있다 : 이 차례의 보상을 보이고, 경기 씬은
						// 결과를 모은 뒤 턴 대전의 결과로 돌아간다.
						Singleton<AppScene>.Inst.ChangeSubSceneType((int)TurnVersusSubScene.Type.MatchResult);
						GameTurnVersusResultUI resultUI = (null != MainUI.main) ? MainUI.main.GetComponentInChildren<GameTurnVersusResultUI>(true) : null;
						if (null != resultUI)
							resultUI.Open(reward);
					}
				}
				return true;

			case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAYER_CHANGE:
				{
					FieldType teamType;
					if (null != gameMgr)
						Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(reader, gameMgr, out teamType);
				}
				return true;
		}
		return false;
	}
}
