using System.Collections.Generic;

/// <summary>
/// 시즌 경기 중 서버에 보내는 알림(한 타석 끝, 경기 끝, 이닝 교대, 선수 교체). GameKeeper 의
/// 전송 자리에 걸어 두면 경기 쪽이 때마다 부른다.
/// </summary>
public static class SeasonMatchProtocol
{
	static Match.GameKeeper gameKeeper
	{
		get { return (null != Match.Instance.gameMgr) ? Match.Instance.gameMgr.gameKeeper : null; }
	}

	/// <summary>
	/// 시즌 경기의 전송을 GameKeeper 에 건다.
	/// </summary>
	public static void Apply()
	{
		Match.GameKeeper.onSendTurnEnd = OnSend_N_SEASON_INGAME_TURNEND;
		Match.GameKeeper.onSendGameEnd = OnSend_N_SEASON_INGAME_TURNEND;
		Match.GameKeeper.onSendInningChange = OnSend_R_SEASON_INGAME_INNING_CHANGE;
		Match.GameKeeper.onSendPlayerChange = OnSend_R_SEASON_INGAME_PLAYER_CHANGE;
	}

	/// <summary>
	/// 타석(또는 경기) 끝의 경기 상황을 서버에 알린다. 이어하기가 이 값으로 경기를 되살린다.
	/// </summary>
	public static bool OnSend_N_SEASON_INGAME_TURNEND()
	{
		return Net.GProtocol.OnSend_N_SEASON_INGAME_TURNEND(gameKeeper).isOK;
	}

	public static bool OnSend_R_SEASON_INGAME_INNING_CHANGE()
	{
		return Net.GProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE(gameKeeper).isOK;
	}

	public static bool OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<Match.ChangeData> changeList)
	{
		return Net.GProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE(isAway, changeList).isOK;
	}

	/// <summary>
	/// 경기 중 받는 시즌의 답(이닝 교대, 선수 교체). 다룬 답이면 true.
	/// </summary>
	public static bool OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE:
				Net.GProtocol.OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader, gameKeeper);
				return true;

			case PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE:
				{
					FieldType teamType;
					if (null != Match.Instance.gameMgr)
						Net.GProtocol.OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader, Match.Instance.gameMgr, out teamType);
				}
				return true;
		}
		return false;
	}
}
