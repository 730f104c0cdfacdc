using System.Collections.Generic;
using TurnVersus;

/// <summary>
/// 턴 대전 경기 중 서버에 보내는 알림. 내 공격 반 이닝이 끝나면(이닝 교대, 또는 경기 끝) 그 반 이닝의
/// 기록(N_TURNVERSUS_MATCH_TURN_END)과 이닝 끝(R_TURNVERSUS_MATCH_INNING_END)을 보내고, 답이 올
/// 때까지 이닝 교대를 멈춘다. 답(A_TURNVERSUS_MATCH_INNING_END)을 받으면 내 차례가 끝나 경기 결과로
/// 돌아간다. GameKeeper 의 전송 자리에 걸어 두면 경기 쪽이 때마다 부른다.
/// </summary>
public static class TurnVersusMatchProtocol
{
	static Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	static TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }

	/// <summary>
	/// 마지막 이닝 끝의 보상 (결과 화면이 읽는다).
	/// </summary>
	public static MatchReward lastReward { get; private set; }

	public static void Apply()
	{
		lastReward = null;
		Match.GameKeeper.onSendTurnEnd = null;
		Match.GameKeeper.onSendGameEnd = OnSend_TurnEnd;
		Match.GameKeeper.onSendInningChange = OnSend_TurnEnd;
		Match.GameKeeper.onSendPlayerChange = OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE;
	}

	/// <summary>
	/// 반 이닝의 기록과 이닝 끝을 보낸다. 보냈으면 true : 답이 올 때까지 이닝 교대가 멈춘다.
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
	/// 경기 중 받는 턴 대전의 답. 다룬 답이면 true. 이닝 끝의 답은 보상을 남기고 내 차례를 끝낸다 :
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
					lastReward = reward;
					if (result.isOK && null != gameMgr)
					{
						turnVsMgr.matchDataMgr.gameResult.GatherBy(gameMgr);		// 결과 화면이 읽는 이 차례까지의 점수와 기록
						Singleton<AppScene>.Inst.ChangeSubSceneType((int)TurnVersusSubScene.Type.MatchResult);
						gameMgr.SetGameState(Match.StateType.GameExit);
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
