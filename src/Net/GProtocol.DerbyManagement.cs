/*
 * Builds request and notification packets and parses server responses for the season home run
 * derby, the management lobby, lineup and inventory swaps, inventory extension, team deck
 * registration and lineup optimization. Request senders take a per-protocol lock through
 * Packet.Lock and show the waiting UI. The matching OnRecv_A_ handler releases that lock, hides
 * the UI, reads a leading result byte and, when it is 0, reads the body and applies it to the
 * season, derby, roster, card, training or user managers. N_ senders send without a lock or a
 * response handler. Each handler must read fields in exactly the order the server writes them, or
 * every later field is misaligned.
 */
namespace Net
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 제 3서버와 통신을 위한 프로토콜!!!!
    /// </summary>
    public static partial class GProtocol
    {
        #region UI에서 호출되는 프로토콜

		/// <summary>
		/// Sends without locking or showing the waiting UI. Both values are cast to byte, so only
		/// the low 8 bits go out; a holdCondition of 300 arrives as 44.
		/// </summary>
		public static Result OnSend_N_SEASON_UPDATE_HOLD_CONDITION(FieldType field, int holdCondition)
		{
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_UPDATE_HOLD_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)field);
			writer.Serialize((byte)holdCondition);
			// Nothing was locked or shown, so a failed send only needs to be logged and reported
			// as Result.Failed.
			if (writer.SendPacketEx() == false) {
				Debug.LogError("[INGAME] OnSend_N_SEASON_UPDATE_HOLD_CONDITION error!");
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// The play type enum is sent as a single byte.
		/// </summary>
		public static Result OnSend_N_SEASON_PLAYTYPE(Match.PlayType type)
		{
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_PLAYTYPE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)type);
			if (writer.SendPacketEx() == false) {
				Debug.LogError("[INGAME] OnSend_N_SEASON_PLAYTYPE error!");
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// A second call while a response is pending gets Result.Locked and sends nothing. The
		/// request has no body; the lock and the waiting UI stay in place until
		/// OnRecv_A_SEASON_HRDERBY_INFO runs.
		/// </summary>
		public static Result OnSend_R_SEASON_HRDERBY_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// A result byte of 0 carries the full derby state and sets a season status. A result of 1
		/// carries no body and yields (1,1003) or (1,1004). Any other value is returned unchanged.
		/// </summary>
		public static Result OnRecv_A_SEASON_HRDERBY_INFO(PacketRead reader)
		{
			// The lock and the waiting UI are released before the result is examined, so they are
			// cleared on every return path, including the early error returns below.
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO);

			WaitingUI.Active(false);

			byte returnValue = reader.ReadByte();

			if(returnValue == 0)
			{
				// The derby must be applied on the season side before anything is stored in it. On
				// failure the method returns (0,2001) and the rest of the packet is left unread.
				if (seasonMgr.ApplyHomerunDerby() == false) {
					Debug.LogError("!!!--ERROR--!!!"); Debug.Break();
					return new Result(0, 2001);
				}

				// The wire order is end condition (byte), simul condition (byte), result round
				// (int32), result round team (byte). ApplyInfo receives the team before the round.
				int endCondition = reader.ReadByte();
				int simulCondition = reader.ReadByte();
				int resultRound = reader.ReadInt32();
				int resultRoundTeam = reader.ReadByte();

				// 2. 홈런 더비 정보 저장
				sHRDerbyMgr.ApplyInfo(endCondition, simulCondition, resultRoundTeam, resultRound);
				// 2. 홈런 더비 출전 선수
				PlayerBase player = null;
				// Each ranker record is: number byte, team int32, unique int32, player int32,
				// enchant byte, skill int32, six equipment int32s, averihit int32.
				int rankerCount = reader.ReadByte();
				for(int i = 0; i < rankerCount; ++i)
				{
					byte number = reader.ReadByte();
					int teamID = reader.ReadInt32();
					int uniqueID = reader.ReadInt32();
					int playerID = reader.ReadInt32();
					byte enchant = reader.ReadByte();
					int skillUID = reader.ReadInt32();
					// All six slots are read even when they are empty, which keeps the reader
					// aligned with the next record.
					int[] eqSlot = new int[6];
					for(int idx = 0; idx < 6; ++idx)
					{
						eqSlot[idx] = reader.ReadInt32();
					}
					int averihit = reader.ReadInt32();

					// The team ID is converted before the comparison with seasonMgr.userTeamID
					// below, which decides whether this ranker is flagged as the user's.
					teamID = seasonMgr.ConvertToUserTeamID(teamID);

					// 2.1. 생성
					player = PlayerFactory.BuildNewCard(playerID, enchant, averihit);
					player.uniqueID = uniqueID;
					player.skillUID = skillUID;
					// pos advances only for filled slots, so equipment is packed to the front.
					// Slots {0, 12, 0, 7, 0, 0} equip 12 at position 0 and 7 at position 1.
					int pos = 0;
					for(int slot = 0; slot < eqSlot.Length; ++slot)
					{
						if(0 < eqSlot[slot])
						{
							player.OnEquip(pos++, eqSlot[slot]);
						}
					}

					// 2.2. 적용
					sHRDerbyMgr.ApplyRanker(player, number, teamID, (seasonMgr.userTeamID == teamID) ? true : false);
				}

				// 3. 홈런 더비 스테이터스
				int rankerStatCount = reader.ReadByte();
				// Stat records reuse player as a cache. It starts as the last ranker built above,
				// and FindPlayer is called only when the uniqueID changes. Records whose ID is not
				// found are still consumed from the reader but are not applied.
				for(int i = 0; i < rankerStatCount; ++i)
				{
					int uniqueID = reader.ReadInt32();
					byte stat = reader.ReadByte();
					byte value = reader.ReadByte();
					if(player == null || player.uniqueID != uniqueID)
					{
						Match.HRDerbyPlayer ranker = sHRDerbyMgr.players.FindPlayer(uniqueID);
						player = (ranker == null) ? null : ranker.player;
					}
					if(player != null)
					{
						player.trainingStatus.Set((PlayerAddStat)stat, value);
					}
				}

				// 4. 경기진행
				int roundCount = reader.ReadByte();
				// Rounds are buffered rather than applied while reading, because the sort below
				// needs the whole set first.
				List<Match.HRDerbyRoundResult> rounds = new List<Match.HRDerbyRoundResult>();
				for (int i = 0; i < roundCount; ++i)
				{
					Match.HRDerbyRoundResult round = new Match.HRDerbyRoundResult();
					round.roundNumber = reader.ReadByte();
					round.homeNoPlayer = reader.ReadByte();
					round.awayNoPlayer = reader.ReadByte();
					round.homeHRCount = reader.ReadInt32();
					round.awayHRCount = reader.ReadInt32();
					rounds.Add(round);
				}
				// 4.1. 라운드 정렬 - 값이 낮은 라운드부터 적용
				rounds.Sort(Match.HRDerbyRoundResult.Compare);

				// 4.2. 라운드 결과 적용
				foreach(Match.HRDerbyRoundResult roundResult in rounds)
				{
					// FindRound takes the away number before the home number, the reverse of the
					// wire order. A round that is not found is logged, pauses the editor, and is
					// skipped so the remaining rounds still apply.
					Match.HRDerbyRound round = sHRDerbyMgr.rounds.FindRound(roundResult.roundNumber, roundResult.awayNoPlayer, roundResult.homeNoPlayer);
					if(round == null)
					{
						Debug.LogError("!!!--ERROR--!!!"); Debug.Break();
						continue;
					}

					// Both homerun counts are stored before OnResult is called, and the round is
					// handed back to SetPlayer only after its result is set.
					round.awayPlayer.SetHomerun(roundResult.awayHRCount);
					round.homePlayer.SetHomerun(roundResult.homeHRCount);
					round.OnResult();

					sHRDerbyMgr.rounds.SetPlayer(round);
				}

				// info.isEnding picks the outcome. When it is false, the status becomes
				// HRDerbyStart and the result is (0,1001); otherwise the status becomes
				// HRDerbyFinish and the result is (0,1002).
				if (sHRDerbyMgr.info.isEnding == false) {
					seasonMgr.OnStatus(SeasonStatus.HRDerbyStart);
					return new Result(0, 1001);
				}
				else{
					seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
					return new Result(0, 1002);
				}
			}
			else
			if(returnValue == 1)
			{
				// 마지막 라운드인 경우 승자 정보를 시즌에 저장
				if (seasonMgr.isPlayHRDerby && seasonMgr.ApplyHomerunRankers()) {
					// 아직 결정전 라운드라면 결정전 라운드
					return new Result(1, 1003);
				}
				else {
					// This point is reached when isPlayHRDerby is false, in which case
					// ApplyHomerunRankers is never called because of short-circuit evaluation, or
					// when ApplyHomerunRankers fails. The derby index moves one step, for example
					// from 3 to 4, and the derby state is cleared.
					seasonMgr.SetHRDerby(seasonMgr.seasonInfo.hrDerbyIndex + 1);
					seasonMgr.ClearHomerunDerby();
					return new Result(1, 1004);
				}
			}

			// Result values other than 0 and 1 carry no body here.
			return new Result(returnValue);
		}

		/// <summary>
		/// The rankers are validated before the lock is taken, so this early failure returns
		/// (0,1001) without locking or showing the UI. The later failures (1002, 1003) happen after
		/// locking and must undo both themselves.
		/// </summary>
		public static Result OnSend_R_SEASON_HRDERBY_START()
		{
			Season.HomerunRankers homerunRankers = seasonMgr.homerunRankers;
			if (homerunRankers == null || homerunRankers.isValid == false) {
				Debug.LogError("!!!--ERROR--!!!"); Debug.Break();
				return new Result(0, 1001);
			}

			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_START, PACKET_ENCRYPT_TYPE.pET_NONE);
			// GetMyRanker fills in the user's 0-based ranker index and batter record; -1 is only
			// the starting value.
			int myRankerIndex = -1;
			BatterRecord myBatterRecord = null;
			if (homerunRankers.GetMyRanker(seasonMgr.userTeamID, ref myRankerIndex, ref myBatterRecord) == false) {
				Debug.LogError("!!!--ERROR--!!!"); Debug.Break();
				Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
				WaitingUI.Active(false);
				return new Result(0, 1002);
			}

			// The payload is the user's record uniqueID, the user's 1-based number, the AI count,
			// and then one record per AI ranker. With maxCount 4 and user index 2, it sends number
			// 3, count 3, then AI numbers 1, 2 and 4.
			writer.Serialize((myBatterRecord as PlayerRecord).uniqueID);
			writer.Serialize((byte)(myRankerIndex + 1));
			// The count equals the number of loop iterations only because exactly one index, the
			// user's, is skipped inside the loop.
			writer.Serialize((byte)(homerunRankers.maxCount - 1));
			for (int i = 0; i < homerunRankers.maxCount; ++i)
			{
				if (myRankerIndex == i) continue;
				// myBatterRecord is reused as the output of GetAIRanker, so after the first AI
				// ranker it no longer holds the user's record.
				if (homerunRankers.GetAIRanker(i, ref myBatterRecord) == false) {
					Debug.LogError("!!!--ERROR--!!!"); Debug.Break();
					Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
					WaitingUI.Active(false);
					return new Result(0, 1003);
				}

				writer.Serialize((byte)(i + 1));
				writer.Serialize(myBatterRecord.teamID);
				writer.Serialize((myBatterRecord as PlayerRecord).playerUID);
				writer.Serialize(myBatterRecord.enchant);
			}
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// The ranker layout here differs from the info response. It is number, unique, team,
		/// player, enchant, skill and averihit, followed by the six equipment int32s, which are
		/// read inside the equip loop.
		/// </summary>
		public static Result OnRecv_A_SEASON_HRDERBY_START(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);

			WaitingUI.Active(false);

			byte returnValue = reader.ReadByte();

			if (returnValue == 0)
			{
				if (seasonMgr.ApplyHomerunDerby() == false) {
					Debug.LogError("!!!--ERROR--!!!"); Debug.Break();
					return new Result(0, 1001);
				}

				Match.HRDerbyPlayers players = seasonMgr.hrDerbyMgr.players;

				// 3. 홈런 더비 스테이터스
				int rankerCount = reader.ReadByte();
				for(int i = 0; i < rankerCount; ++i)
				{
					int number = reader.ReadByte();
					int uniqueID = reader.ReadInt32();
					int teamID = reader.ReadInt32();
					int playerID = reader.ReadInt32();
					byte enchant = reader.ReadByte();
					int skillUID = reader.ReadInt32();
					int averihit = reader.ReadInt32();

					PlayerBase player = null;
					// The existing ranker is looked up by number and must also match playerID. A
					// missing ranker or a mismatch returns (0,1002) mid-packet, so later records
					// are neither read nor applied.
					Match.HRDerbyPlayer ranker = players.GetPlayer(number);
					if(ranker != null && ranker.playerID == playerID)
					{
						player = ranker.player;
					}
					if (player == null) {
						return new Result(0, 1002);
					}

					player.playerEnchant = enchant;
					// averihit is stored in trainingEXP on a player that already exists, whereas
					// the info response passes it to BuildNewCard.
					player.trainingEXP = averihit;

					player.skillUID = skillUID;
					int pos = 0;
					for (int slot = 0; slot < 6; ++slot)
					{
						int eqSlot = reader.ReadInt32();
						if (0 < eqSlot)
						{
							player.OnEquip(pos++, eqSlot);
						}
					}
				}

				// 4. 훈련 상태
				int traningCount = reader.ReadByte();
				// uniqueID2 and player2 cache the last ranker that was found, so FindPlayer runs
				// only when the ID changes. Unlike the info handler, an unknown ID aborts with
				// (0,1002).
				int uniqueID2 = -1;
				PlayerBase player2 = null;
				for (int i = 0; i < traningCount; ++i)
				{
					int uniqueID = reader.ReadInt32();
					int stat = reader.ReadByte();
					int value = reader.ReadByte();
					if (uniqueID != uniqueID2 || player2 == null)
					{
						Match.HRDerbyPlayer ranker = players.FindPlayer(uniqueID);
						if (ranker != null)
						{
							uniqueID2 = uniqueID;
							player2 = ranker.player;
						}
					}
					if (player2 == null)
					{
						return new Result(0, 1002);
					}
					player2.trainingStatus.Set((PlayerAddStat)stat, value);
				}

				// The status changes only after every ranker and training record has been applied.
				seasonMgr.OnStatus(SeasonStatus.HRDerbyStart);
			}

			return new Result(returnValue);
		}

		/// <summary>
		/// The round is validated before locking, as in the start request. The payload is the home
		/// and away numbers as bytes, followed by the home and away simulCount values.
		/// </summary>
		public static Result OnSend_R_SEASON_HRDERBY_MATCHSTART()
		{
			Match.HRDerbyRound round = sHRDerbyMgr.GetUserPlayRound();
			if (round == null || round.isValid == false) {
				Debug.LogError("!!!--ERROR--!!!"); Debug.Break();
				return new Result(0, 1001);
			}

			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize((byte)round.homePlayer.number);
			writer.Serialize((byte)round.awayPlayer.number);
			writer.Serialize(round.homePlayer.simulCount);
			writer.Serialize(round.awayPlayer.simulCount);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART);

			WaitingUI.Active(false);

			byte returnValue = reader.ReadByte();

			if (returnValue == 0)
			{
				// The wire order is round, home number and away number as bytes, then home simul,
				// away simul, intensive and remainTime as int32s.
				int roundNumber = reader.ReadByte();
				int homeNumber = reader.ReadByte();
				int awayNumber = reader.ReadByte();
				int homeSimul = reader.ReadInt32();
				int awaySimul = reader.ReadInt32();
				int intensive = reader.ReadInt32();
				int remainTime = reader.ReadInt32();

				Match.HRDerbyRound round = sHRDerbyMgr.GetUserPlayRound();
				// The response is applied only if its player numbers match the user's current
				// round. Each side is reset, given its simul count, and set playing with the
				// shared remainTime and intensive. The round is then marked playing and the derby
				// status becomes Playing.
				if (round != null && round.isValid
					&& round.awayPlayer.number == awayNumber && round.homePlayer.number == homeNumber)
				{
					round.awayPlayer.Reset();
					round.awayPlayer.SetSimul(awaySimul);
					round.awayPlayer.SetPlaying(remainTime, intensive);

					round.homePlayer.Reset();
					round.homePlayer.SetSimul(homeSimul);
					round.homePlayer.SetPlaying(remainTime, intensive);

					round.OnPlaying();

					sHRDerbyMgr.ApplyStatus(Match.HRDerbyStatus.Playing);
				}
				else {
					Debug.LogError("!!!--ERROR--!!!"); Debug.Break();
					return new Result(0, 1001);
				}
			}

			return new Result(returnValue);
		}

		/// <summary>
		/// The request has no body. The response writes the server's homerun counts and simul
		/// counts into the user's current round.
		/// </summary>
		public static Result OnSend_R_SEASON_HRDERBY_LOAD()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_SEASON_HRDERBY_LOAD(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD);

			WaitingUI.Active(false);

			byte returnValue = reader.ReadByte();

			if (returnValue == 0)
			{
				int round = reader.ReadByte();
				int homeNumber = reader.ReadByte();
				int awayNumber = reader.ReadByte();
				int homeHomerunCount = reader.ReadInt32();
				int awayHomerunCount = reader.ReadInt32();
				int homeSimulCount = reader.ReadInt32();
				int awaySimulCount = reader.ReadInt32();
				// simulCount arrives as an integer and is scaled by 0.001f before it reaches
				// SetHomerun, so 2500 becomes 2.5f. Unlike the match-start handler, this handler
				// does not call Reset or ApplyStatus.
				int simulCount = reader.ReadInt32();
				int simulCondition = reader.ReadInt32();
				int intensive = reader.ReadInt32();
				int remainTime = reader.ReadInt32();

				Match.HRDerbyRound playRound = sHRDerbyMgr.GetUserPlayRound();
				if(playRound != null && playRound.isValid
					&& playRound.awayPlayer.number == awayNumber && playRound.homePlayer.number == homeNumber)
				{
					playRound.awayPlayer.SetSimul(awaySimulCount);
					playRound.awayPlayer.SetHomerun(awayHomerunCount, simulCount * 0.001f);
					playRound.awayPlayer.SetPlaying(remainTime, intensive);

					playRound.homePlayer.SetSimul(homeSimulCount);
					playRound.homePlayer.SetHomerun(homeHomerunCount, simulCount * 0.001f);
					playRound.homePlayer.SetPlaying(remainTime, intensive);

					playRound.OnPlaying();
				}
				else {
					Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", "OnRecv_A_SEASON_HRDERBY_LOAD"); Debug.Break();
					return new Result(0, 1001);
				}
			}

			return new Result(returnValue);
		}

		/// <summary>
		/// Sent during play without a lock, because no response handler waits for it.
		/// </summary>
		public static Result OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_HRDERBY_THROW, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(remainSecond);
			writer.Serialize(concentrate);
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// isHome goes out as a 1/0 byte. The distance is sent as an int in thousandths and
		/// truncated, so 12.25f becomes 12250. homerunCount is cut down to one byte.
		/// </summary>
		public static Result OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_HRDERBY_HITRESULT, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)(isHome ? 1 : 0));
			writer.Serialize(remainSecond);
			writer.Serialize(concentrate);
			writer.Serialize((int)(distance * 1000.0f));
			writer.Serialize((byte)homerunCount);
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnSend_R_SEASON_HRDERBY_MATCHEND()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND, PACKET_ENCRYPT_TYPE.pET_NONE);

			Match.HRDerbyRound userRound = sHRDerbyMgr.GetUserPlayRound();
			// If the user's round has finished as a draw, the round count is sent as 0 and no
			// rounds follow. Otherwise every round returned by GetPlayRounds(true) is sent with
			// its home and away numbers and totalCounts.
			if (userRound != null && userRound.isResult && userRound.isDraw)
			{
				// 재경기
				writer.Serialize((byte)0);
			}
			else
			{ 
				List<Match.HRDerbyRound> rounds = sHRDerbyMgr.GetPlayRounds(true);
				writer.Serialize((byte)rounds.Count);
				foreach (Match.HRDerbyRound round in rounds)
				{
					writer.Serialize((byte)round.homePlayer.number);
					writer.Serialize((byte)round.awayPlayer.number);
					writer.Serialize(round.homePlayer.totalCount);
					writer.Serialize(round.awayPlayer.totalCount);
				}
			}

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND);

			WaitingUI.Active(false);

			byte returnValue = reader.ReadByte();

			if (returnValue == 0)
			{
				// The wire order is nextRound, resultRound and resultRoundTeam as bytes, then
				// resultCount as an int32. ApplyInfo receives resultRound first and nextRound
				// second.
				int nextRound = reader.ReadByte();
				int resultRound = reader.ReadByte();
				int resultRoundTeam = reader.ReadByte();
				int resultCount = reader.ReadInt32();

				// 2. 홈런 더비 정보 저장
				sHRDerbyMgr.ApplyInfo(resultRound, nextRound, resultRoundTeam, resultCount);
			}

			return new Result(returnValue);
		}

		public static Result OnSend_R_SEASON_HRDERBY_END()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_END) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_END, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// The caller's rewards list is appended to and is not cleared here. Each reward arrives as
		/// a pair of int32 values, type then value.
		/// </summary>
		public static Result OnRecv_A_SEASON_HRDERBY_END(PacketRead reader, ref List<ItemUnit> rewards)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_END);

			WaitingUI.Active(false);

			byte returnValue = reader.ReadByte();

			if (returnValue == 0)
			{
				int exp = reader.ReadInt32();
				long gold = reader.ReadInt64();
				int roundNumber = reader.ReadByte();
				int count = reader.ReadByte();
				// The guard does not change the result; with a count of 0 the loop body would not
				// run anyway.
				if (0 < count)
				{
					for (int i = 0; i < count; ++i)
					{
						int type = reader.ReadInt32();
						int value = reader.ReadInt32();
						rewards.Add(new ItemUnit(type, value));
					}
				}

				// InitPrevExchange is called before the gold change, the same order the inventory
				// response uses before Cash_Change.
				userBase.InitPrevExchange();
				userBase.Point_Change(gold);
				// The round number from the response becomes the season's derby index, replacing
				// any earlier value.
				seasonMgr.SetHRDerby(roundNumber);
				seasonMgr.OnStatus(SeasonStatus.HRDerbyResult);
			}
			return new Result(returnValue);
		}

		#endregion

		/// <summary>
		/// A notification with no body and no awaited response.
		/// </summary>
		public static Result OnSend_N_MANAGEMENT_ENTER()
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_MANAGEMENT_ENTER, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnSend_R_MANAGE_LOBBY_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Unlike the other handlers, type and count are read and passed to the training manager
		/// whatever the result byte is.
		/// </summary>
		public static Result OnRecv_A_MANAGE_LOBBY_INFO(PacketRead reader)
		{

			Packet.Unlock(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO);

			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			byte type = reader.ReadByte();
			int count = reader.ReadInt32();

			trainingMgr.SetTrainingLobbyData(type, count);

			return new Result(result);
		}

        /// <summary>
        /// The roster number is cut down to one byte. btDH is forwarded as given and echoed back in
        /// the response.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_SWAPLINEUP(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
        {
            if(!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)rosterNo);
            writer.Serialize(destUID);
            writer.Serialize(destPlayerID);
            writer.Serialize(srcUID);
            writer.Serialize(srcPlayerID);
            writer.Serialize(btDH);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The response gives each card's new position and batting order. The source card is
        /// applied before the destination card. Any nonzero DH byte counts as a DH update. If the
        /// roster is unknown, nothing is applied but the result is still returned.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_SWAPLINEUP(PacketRead reader)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP);

            WaitingUI.Active(false);

			byte result = reader.ReadByte();

            if(result == 0)
            {
                int rosterNo = reader.ReadByte();
                int destUID = reader.ReadInt32();
                PlayerPosition destPos = (PlayerPosition)reader.ReadByte();
                int destOrding = reader.ReadByte();

                int srcUID = reader.ReadInt32();
                PlayerPosition srcPos = (PlayerPosition)reader.ReadByte();
                int srcOrding = reader.ReadByte();

				byte btDH = reader.ReadByte();
				bool isDHUpdate = btDH == 0 ? false : true;

                var roster = rosterMgr.FindRoster(rosterNo);
                if (roster != null)
                {
                    roster.ApplyLineup(srcOrding, srcPos, cardMgr.FindCard(srcUID), isDHUpdate);
                    roster.ApplyLineup(destOrding, destPos, cardMgr.FindCard(destUID), isDHUpdate);
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// Uses the same payload layout as SWAPLINEUP and differs only in protocol type. Its
        /// response handler below applies the result the same way.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
        {
            if(!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)rosterNo);
            writer.Serialize(destUID);
            writer.Serialize(destPlayerID);
            writer.Serialize(srcUID);
            writer.Serialize(srcPlayerID);
            writer.Serialize(btDH);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(PacketRead reader)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION);

            WaitingUI.Active(false);

			byte result = reader.ReadByte();

            if(result == 0)
            {
                int rosterNo = reader.ReadByte();
                int destUID = reader.ReadInt32();
                PlayerPosition destPos = (PlayerPosition)reader.ReadByte();
                int destOrding = reader.ReadByte();

                int srcUID = reader.ReadInt32();
                PlayerPosition srcPos = (PlayerPosition)reader.ReadByte();
                int srcOrding = reader.ReadByte();

				byte btDH = reader.ReadByte();
				bool isDHUpdate = btDH == 0 ? false : true;

                var roster = rosterMgr.FindRoster(rosterNo);
                if(roster != null)
                {
                    roster.ApplyLineup(srcOrding, srcPos, cardMgr.FindCard(srcUID), isDHUpdate);
                    roster.ApplyLineup(destOrding, destPos, cardMgr.FindCard(destUID), isDHUpdate);
                }
            }

            return new Result(result);
        }

		/// <summary>인벤토리 확장 요청</summary>
		public static Result OnSend_R_PLAYER_INVENTORY_EXTEND(byte invenNum)
		{
			// The inventory number is sent as the single byte given.
			if (Packet.Lock(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(invenNum);
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>인벤토리 확장 요청 응답</summary>
		public static Result OnRecv_A_PLAYER_INVENTORY_EXTEND(PacketRead reader, out byte invenCount)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND);

			WaitingUI.Active(false);

			// invenCount is 0 on failure, so callers always receive a defined value. On success it
			// holds the new count and the cash balance is replaced through Cash_Change.
			invenCount = 0;
			byte result = reader.ReadByte();
			if(result == 0)
			{
				byte invenCnt = reader.ReadByte();
				long cash = reader.ReadInt64();

				invenCount = invenCnt;
				userBase.InitPrevExchange();
				userBase.Cash_Change(cash);
			}

			return new Result(result);
		}

        public static Result OnSend_R_TEAMCARD_SWAPINVEN(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID)
        {
            if(!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)rosterNo);
            writer.Serialize(destUID);
            writer.Serialize(destPlayerID);
            writer.Serialize(srcUID);
            writer.Serialize(srcPlayerID);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_TEAMCARD_SWAPINVEN(PacketRead reader, out int rosterNo)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN);

            WaitingUI.Active(false);

			// rosterNo defaults to 1 when the result is nonzero. In this response both UIDs
			// precede the position and order fields, unlike the lineup swap responses.
			rosterNo = 1;
			byte result = reader.ReadByte();
            if(result == 0)
            {
                rosterNo = reader.ReadByte();
                int destUID = reader.ReadInt32();
                int srcUID = reader.ReadInt32();
                PlayerPosition destPos = (PlayerPosition)reader.ReadByte();
                int destOrding = reader.ReadByte();
                PlayerPosition srcPos = (PlayerPosition)reader.ReadByte();
                int srcOrding = reader.ReadByte();

                var destCard = cardMgr.FindCard(destUID);
                var srcCard = cardMgr.FindCard(srcUID);
                if (destCard != null && srcCard != null)
                {
					// Roster 적용
                    var roster = rosterMgr.FindRoster(rosterNo);
                    if (roster != null)
                    {
                        // Only srcCard is written into the lineup; destCard is used only for the
                        // pitcher check. Nothing is applied unless both cards and the roster are
                        // found.
                        roster.ApplyLineup(destOrding, destPos, srcCard, true);
						// 수비수인 경우 DH 선수가 보존되도록 예외처리
						if (destCard.isPitcher == false && Config.isWithoutDH) {
							roster.ApplyLineup(srcOrding, srcPos, srcCard, false);
						}
                    }
                } 
            }

            return new Result(result);
        }

        /// <summary>
        /// The payload is the roster number followed by the year, team, kind and enchant IDs, the
        /// same order OnRead_TEAMDECK reads them.
        /// </summary>
        public static Result OnSend_R_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte rosterNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMDECK_REGIST))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMDECK_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(rosterNo);
            writer.Serialize(teamDeckIDs.yearID);
            writer.Serialize(teamDeckIDs.teamID);
            writer.Serialize(teamDeckIDs.kindID);
			writer.Serialize(teamDeckIDs.enchantID);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// roster and oldTeamDeckIDs are outputs. If the roster is unknown, roster is set to null
        /// and (0,1001) is returned before any deck IDs are read.
        /// </summary>
        public static Result OnRecv_A_TEAMDECK_REGIST(PacketRead reader, ref Roster roster, ref TeamDeck.IDs oldTeamDeckIDs)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMDECK_REGIST);

            WaitingUI.Active(false);

			byte result = reader.ReadByte();

            if(result == 0)
            {
                int rosterNo = reader.ReadByte();
                roster = rosterMgr.FindRoster(rosterNo);
                if (roster == null)
                    return new Result(0, 1001);
                
                // The old IDs are captured before OnRead_TEAMDECK writes the new ones into
                // roster.teamDeckIDs.
                oldTeamDeckIDs = roster.teamDeckIDs;
                OnRead_TEAMDECK(reader, ref roster.teamDeckIDs);
            }

            return new Result(result);
        }

        /// <summary>
        /// The deck is applied locally and InitPrevExchange is called without waiting for a
        /// response, and whatever SendPacketEx returns; the method always reports Result.OK. Here
        /// the roster number goes last, while the request version sends it first.
        /// </summary>
        public static Result OnSend_N_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte btRosterNum)
        {
            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_TEAMDECK_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(teamDeckIDs.yearID);
            writer.Serialize(teamDeckIDs.teamID);
            writer.Serialize(teamDeckIDs.kindID);
            writer.Serialize(teamDeckIDs.enchantID);
            writer.Serialize(btRosterNum);
            writer.SendPacketEx();
            
            var roster = rosterMgr.FindRoster(btRosterNum);
            roster.ApplyTeamDeck(teamDeckIDs);

            userBase.InitPrevExchange();
            return Result.OK;
        }

        /// <summary>
        /// Reads four int32 values in the order year, team, player kind, enchant, matching the
        /// order in which the senders write yearID, teamID, kindID and enchantID.
        /// </summary>
        public static void OnRead_TEAMDECK(PacketRead reader, ref TeamDeck.IDs data)
        {
            data.SetDeckID(TeamDeck.GroupType.Year, reader.ReadInt32());
            data.SetDeckID(TeamDeck.GroupType.Team, reader.ReadInt32());
            data.SetDeckID(TeamDeck.GroupType.PlayerKind, reader.ReadInt32());
            data.SetDeckID(TeamDeck.GroupType.Enchant, reader.ReadInt32());
        }

		#region 로스터 최적화

		/// <summary>
		/// A selLineup of 0 marks the default lineup, and in that case every entry's DH byte is
		/// forced to 1. A null lineup is sent with a count of 0. The count is cut down to one byte.
		/// </summary>
		public static Result OnSend_R_LINEUP_OPTIMIZE(byte rosterNo, byte selLineup, List<OptimizerData> lineup)
		{
            var defaultLineup = (selLineup == 0) ? true : false;
            
            if (!Packet.Lock(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE))
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(rosterNo);
			writer.Serialize(selLineup);
			writer.Serialize((byte)(lineup != null ? lineup.Count : 0));
			if ( lineup != null )
			{
				foreach( OptimizerData data in lineup )
				{
					writer.Serialize(data.uniqueId);
					writer.Serialize((byte)data.position);
					writer.Serialize((byte)data.lineupIndex);
                    writer.Serialize(defaultLineup ? (byte)1 : (byte)data.btDH);
				}
			}

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Each record is uniqueId (int32), position, index and DH (bytes). Here the DH update
		/// applies only when the byte equals 1, whereas the swap handlers accept any nonzero value.
		/// If the roster is not found, roster becomes null and the records are left unread.
		/// </summary>
		public static Result OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader, ref Roster roster)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE);

			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			Debug.LogFormat("[ TeamManage ] Return Value = {0}", result);
			if (result == 0)
			{
				byte bytRosterNum	= reader.ReadByte();
				roster				= rosterMgr.FindRoster(bytRosterNum);
				if( roster != null )
				{
					int arrayCnt	= reader.ReadByte();
					for( int i = 0; i < arrayCnt; i++ )
					{
						int uniqueId			= reader.ReadInt32();
						byte btPosition			= reader.ReadByte();
						byte btIndex			= reader.ReadByte();
                        byte bytDH              = reader.ReadByte();
                        bool isDHUpdate			= bytDH == 1 ? true : false;
						roster.ApplyLineup( btIndex, (PlayerPosition)btPosition, cardMgr.FindCard(uniqueId), isDHUpdate );
					}
				}
			}

			return new Result(result);
		}

		#endregion
    }
}
