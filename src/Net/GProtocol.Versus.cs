/*
 * Sends client requests and reads server replies for tutorial progress, other users' lineups,
 * real-time versus rankings, player records, match history, tickets, matchmaking and friendly
 * match setup, storing the results in shared singleton managers. The OnSend methods take a lock
 * for their protocol type through Packet.Lock, turn on the waiting UI, serialize their arguments
 * and send. The matching OnRecv_A methods unlock that same type, turn the waiting UI off and read
 * the reply field by field in the exact order the server wrote it. OnRecv_E methods take packets
 * the server pushes on its own and never touch locks. Results are written mostly into
 * VersusManager, TutorialManager and UserBase.
 */
using UnityEngine;
using Match;
using Versus;
using Manage;

namespace Net
{
	public static partial class GProtocol
	{		
        /// <summary>
        /// Shorthand accessors for the singleton managers. Every read calls Singleton&lt;T&gt;.Inst
        /// afresh, so no instance is kept in a field of this class.
        /// </summary>
        static NetworkManager netMgr
        {
            get { return Singleton<NetworkManager>.Inst; }
        }
        static UserBase userBase
        {
            get { return Singleton<UserBase>.Inst; }
        }
        /// <summary>
        /// Reached through the UserBase singleton rather than a singleton of its own, so it returns
        /// whatever dailyData that instance holds at the moment of the read. newDailyData below
        /// works the same way.
        /// </summary>
        static DailyData dailyData
        {
            get { return Singleton<UserBase>.Inst.dailyData; }
        }
        static NewDailyData newDailyData
        {
            get { return Singleton<UserBase>.Inst.newDailyData; }
        }
        static ItemManager itemMgr
        {
            get { return Singleton<ItemManager>.Inst; }
        }
        static EquipManager equipMgr
        {
            get { return Singleton<EquipManager>.Inst; }
        }
        static CardManager cardMgr
        {
            get { return Singleton<CardManager>.Inst; }
        }
        static RosterManager rosterMgr
        {
            get { return Singleton<RosterManager>.Inst; }
        }
        static GoodsManager goodsMgr
        {
            get { return Singleton<GoodsManager>.Inst; }
        }
        static FriendManager friendMgr
        {
            get { return Singleton<FriendManager>.Inst; }
        }
        static TrainingManager trainingMgr
        {
            get { return Singleton<TrainingManager>.Inst; }
        }
        static MissionPackageManager missionPackageMgr
        {
            get { return Singleton<MissionPackageManager>.Inst; }
        }
        static MissionDailyManager missionDailyMgr
        {
            get { return Singleton<MissionDailyManager>.Inst; }
        }
        static AchievementManager achievementMgr
        {
            get { return Singleton<AchievementManager>.Inst; }
        }
        static HallofFameManager halloffameMgr
        {
            get { return Singleton<HallofFameManager>.Inst; }
        }
        static CollectionManager collectionMgr
        {
            get { return Singleton<CollectionManager>.Inst; }
        }
        static BroadCastManager broadCastMgr
        {
            get { return Singleton<BroadCastManager>.Inst; }
        }
        static NoticeMarkManager noticeMarkMgr
        {
            get { return Singleton<NoticeMarkManager>.Inst; }
        }
        static DynamicEventManager dyncEventMgr
        {
            get { return Singleton<DynamicEventManager>.Inst; }
        }
        static RouletteManager rouletteMgr
        {
            get { return Singleton<RouletteManager>.Inst; }
        }
        static HomerunManager homerunMgr
        {
            get { return Singleton<HomerunManager>.Inst; }
        }
		static SeasonManager seasonMgr
		{
			get { return Singleton<SeasonManager>.Inst; }
		}
        /// <summary>
        /// Goes through seasonMgr, so it returns the hrDerbyMgr member of the current SeasonManager
        /// instance.
        /// </summary>
        static Season.HRDerbyManager sHRDerbyMgr
		{
			get { return seasonMgr.hrDerbyMgr; }
		}
        static AuctionManager auctionMgr
		{
			get { return Singleton<AuctionManager>.Inst; }
		}
		static ScoutManager scoutMgr
		{
			get { return Singleton<ScoutManager>.Inst; }
		}
		#region Scout		
		static PlayerPieceManager playerPieceMgr
		{ get { return Singleton<PlayerPieceManager>.Inst; } }
		#endregion
		static VersusManager versusMgr
		{
			get { return Singleton<VersusManager>.Inst; }
		}
		static TurnVersusManager turnVsMgr
		{
			get { return Singleton<TurnVersusManager>.Inst; }
		}
		static ClubManager clubMgr
		{
			get { return Singleton<ClubManager>.Inst; }
		}

		#region 튜토리얼 유저정보 요청 PROTOCOL_TYPE.R_TUTORIAL_USER_INFO
		/// <summary>
		/// Asks for the tutorials already completed. The reply is handled by
		/// OnRecv_A_TUTORIAL_USER_INFO, which releases the lock and waiting UI set here. If the
		/// lock is already held, nothing is sent and Locked is returned. A false from SendPacketEx
		/// gives Failed, and this method does not release the lock or the UI on that path.
		/// </summary>
		public static Result OnSend_R_TUTORIAL_USER_INFO ()
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_TUTORIAL_USER_INFO) == false)	return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_TUTORIAL_USER_INFO);
			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_TUTORIAL_USER_INFO (PacketRead reader)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_TUTORIAL_USER_INFO);

			WaitingUI.Active(false);

			// Reply layout: one count byte, followed by that many tutorial ID bytes.
			byte completeCount = reader.ReadByte();
			for (int i = 0; i < completeCount; ++i)
			{
				byte tutorialID = reader.ReadByte();
				Singleton<TutorialManager>.Inst.ApplyComplete(tutorialID);
			}

			// The limit is checked only after the loop. With MaxCount 5 and a count of 7, all
			// seven IDs have already been applied, yet Failed is returned and CompleteCount is
			// left unchanged.
			if (Singleton<TutorialManager>.Inst.MaxCount < completeCount)
				return Result.Failed;

			Singleton<TutorialManager>.Inst.CompleteCount = completeCount;
			return Result.OK;
		}
		#endregion
		#region 튜토리얼 완료 요청 PROTOCOL_TYPE.R_TUTORIAL_COMPLETE
		/// <summary>
		/// Reports one finished tutorial ID. The server's answer is handled by
		/// OnRecv_A_TUTORIAL_COMPLETE.
		/// </summary>
		public static Result OnSend_R_TUTORIAL_COMPLETE (byte tutorialID)
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_TUTORIAL_COMPLETE) == false)	return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_TUTORIAL_COMPLETE);
			writer.Serialize (tutorialID);

			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_TUTORIAL_COMPLETE (PacketRead reader)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_TUTORIAL_COMPLETE);

			WaitingUI.Active(false);

			// The echoed tutorial ID follows only when the status byte is 0. For any other value,
			// no ID is read and the byte itself becomes the Result.
			byte _result = reader.ReadByte();
			if (_result == 0)
			{
				byte tutorialID = reader.ReadByte();
				Singleton<TutorialManager>.Inst.ApplyComplete(tutorialID);
			}

			return new Result (_result);
		}
		#endregion
		#region 유저 라인업 정보 요청 PROTOCOL_TYPE.R_USER_LINEUP
		/// <summary>
		/// userDivision is written before userIndex, which is the reverse of the parameter order.
		/// The reply handler reads the index first.
		/// </summary>
		public static Result OnSend_R_USER_LINEUP (int userIndex, byte userDivision)
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_USER_LINEUP) == false)	return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_USER_LINEUP);
			writer.Serialize (userDivision);
			writer.Serialize (userIndex);

			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Builds a UserTeamInfo from one reply holding, in order: a header, rosters, player cards,
		/// lineup slots and two mode rankings. Rosters and cards go into fresh UserRosterInfo and
		/// UserCardInfo objects, not the local managers. Lineup entries link to cards by unique ID,
		/// so the card section must be read before the lineup section. userTeamInfo is assigned
		/// only at the end, so on the early header failure it keeps the caller's value.
		/// </summary>
		public static Result OnRecv_A_USER_LINEUP (PacketRead reader, ref UserTeamInfo userTeamInfo)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_USER_LINEUP);

			WaitingUI.Active(false);

			int userIndex = reader.ReadInt32();
			byte userDivision = reader.ReadByte();
			string teamName = reader.ReadString();
			// The team number is a single byte on the wire, widened to int.
			int teamNo = reader.ReadByte();
			byte national = reader.ReadByte();

			// A zero index or an empty team name rejects the reply before any roster data is read.
			// It returns code 2001, which tells it apart from the 2002 failure at the end.
			if (userIndex == 0 || string.IsNullOrEmpty(teamName))
			{
				Debug.LogError("#Network A_USER_LINEUP failed!");
				return new Result(0, 2001);
			}
			// The division byte is raised by one before it is stored, so a wire value of 0 is kept
			// as 1. The ranker lists elsewhere in this file store their division byte unchanged.
			userDivision++;

			UserRosterInfo rosterInfo = new UserRosterInfo(userIndex, userDivision, teamName, teamNo, national);
			UserCardInfo cardInfo = new UserCardInfo();

			//	로스터 정보
			byte rosterCount = reader.ReadByte();
			// Each roster entry is a roster number byte, a uniform ID, and a team deck list that
			// OnRead_TEAMDECK reads straight into the new roster's teamDeckIDs. The uniform ID is
			// read before the deck but applied after it.
			for (int i = 0; i < rosterCount; ++i)
			{
				int rosterNo = reader.ReadByte();
				int uniformID = reader.ReadInt32();
				Roster newRoster = rosterInfo.BuildRoster(rosterNo);
				OnRead_TEAMDECK(reader, ref newRoster.teamDeckIDs);
				newRoster.ApplyTeamUniform(uniformID);
			}

			//	선수카드 정보
			byte cardCount = reader.ReadByte();
			// Each card is a fixed block of 52 bytes: unique ID (4), player ID (4), enchant (1),
			// exp (4), rental flag (1), six equip item IDs (24) and fourteen added stat bytes
			// (14).
			for (int i = 0; i < cardCount; ++i)
			{
				Match.xPlayerData data = new Match.xPlayerData();
				data.uniqueID = reader.ReadInt32();
				data.playerID = reader.ReadInt32();
				data.enchant = reader.ReadByte();
				data.exp = reader.ReadInt32();
				data.isRental = 0 < reader.ReadByte();
				data.equipItemIDs = new int[6];
				for (int slot = 0; slot < 6; ++slot)
				{
					data.equipItemIDs[slot] = reader.ReadInt32();
				}
				for (int stat = 0; stat < 14; ++stat)
				{
					data.SetAddStat(stat, reader.ReadByte());
				}

				// xPlayerData first builds a standalone PlayerBase. Its values are then copied
				// onto a card created inside cardInfo, which is the object FindCard returns when
				// lineups are linked below. A null from either build skips the card silently, so a
				// later lineup entry naming that unique ID fails its lookup.
				PlayerBase player = data.BuildPlayer();
				if (player != null)
				{
					PlayerBase card = cardInfo.BuildCard(player.uniqueID, player.playerID, player.playerEnchant);
					if (card != null)
					{
						card.trainingEXP = player.trainingEXP;
						card.trainingPoint = player.trainingPoint;
						card.remainRecharter = player.remainRecharter;
						// The rental state is copied from the built player, while isRentalCard is
						// then set from the raw flag byte read above.
						card.SetRentalState((byte)(player.isRentalCard ? 1 : 0));
						card.isLock = player.isLock;
						card.skillUID = player.skillUID;
						card.price = player.price;
						card.isRentalCard = data.isRental;
						card.playerEnchantPoint = player.playerEnchantPoint;
					}
				}
			}

			//	라인업 정보
			Roster lineupRoster = null;
			// lineupRoster caches the last roster found, so consecutive entries with the same
			// roster number skip FindRoster. Entries grouped by roster need only one lookup per
			// group.
			byte lineupCount = reader.ReadByte();
			for (int i = 0; i < lineupCount; ++i)
			{
				int rosterNo = reader.ReadByte();
				int position = reader.ReadByte();
				int slotNo = reader.ReadByte();
				int uniqueID = reader.ReadInt32();
				bool lineupFlag = 0 < reader.ReadByte();

				if (lineupRoster == null || lineupRoster.rosterNo != rosterNo)
				{
					lineupRoster = rosterInfo.FindRoster(rosterNo);
				}

				// A missing roster or card logs an error, breaks into the debugger and skips the
				// entry. That entry's bytes were already read, so the stream stays aligned for the
				// next one.
				if (lineupRoster == null)
				{
					Debug.LogErrorFormat("[LOAD] roster({0}) find is failed!", rosterNo);
					Debug.DebugBreak();
					continue;
				}

				PlayerBase card = null;
				// A unique ID of 0 or below means an empty slot, and ApplyLineup receives a null
				// card for it.
				if (0 < uniqueID)
				{
					card = cardInfo.FindCard(uniqueID);
					if (card == null)
					{
						Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", uniqueID);
						Debug.DebugBreak();
						continue;
					}
				}
				lineupRoster.ApplyLineup(slotNo, (PlayerPosition)position, card, lineupFlag);
			}

			//	모드별 랭킹 정보
			UserVsRankInfo vsRankInfo = new UserVsRankInfo(userIndex, teamName);
			// Exactly two ranking blocks of six Int32 values each follow. They are mapped to modes
			// through GetModeType with indexes 0 and 1.
			for (int i = 0; i < 2; ++i)
			{
				VsModeRankInfo modeRank = new VsModeRankInfo();
				modeRank.modeType = Versus.Utility.GetModeType((byte)i);
				modeRank.rankPoint = reader.ReadInt32();
				modeRank.lastRanking = reader.ReadInt32();
				modeRank.winCount = reader.ReadInt32();
				modeRank.drawCount = reader.ReadInt32();
				modeRank.loseCount = reader.ReadInt32();
				modeRank.maxWinContinue = reader.ReadInt32();
				vsRankInfo.AddModeRankInfo(modeRank, true);
			}

			// Make can return null for the two assembled parts, which is reported as code 2002.
			userTeamInfo = UserTeamInfo.Make(rosterInfo, vsRankInfo);
			if (userTeamInfo == null)
			{
				return new Result(0, 2002);
			}
			return Result.OK;
		}
		#endregion

		#region 리얼타임VS 랭킹요청 **PROTOCOL_TYPE.R_VERSUS_INFO
		/// <summary>
		/// Overload that sends the enum value as its underlying byte.
		/// </summary>
		public static Result OnSend_R_VERSUS_INFO (Versus.eModeType modeType)
		{
			return OnSend_R_VERSUS_INFO( (byte)modeType );
		}
		public static Result OnSend_R_VERSUS_INFO (byte modeType)
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_VERSUS_INFO) == false)	return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_VERSUS_INFO);
			writer.Serialize (modeType);

			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Reads the season summary and stores it through SetVersusDescInfo, always passing 0 as
		/// the first argument whatever the versusType byte is. It then fills the VersusInfo for
		/// that mode with rate data, the penalty point and the ranker list.
		/// </summary>
		public static Result OnRecv_A_VERSUS_INFO (PacketRead reader)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_VERSUS_INFO);

			WaitingUI.Active(false);

			var versusType = reader.ReadByte();
			var matchPoint = reader.ReadInt32();
			var matchRank = reader.ReadInt32();
			var startWeek = reader.ReadInt32();
			var endWeek = reader.ReadInt32();

			versusMgr.SetVersusDescInfo(0, matchPoint, matchRank, startWeek, endWeek);

			VersusInfo vs = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(versusType));
			// An unknown mode stops reading here but still returns OK. The rate, penalty and
			// ranker fields stay unread, and no VersusInfo is changed.
			if (vs == null)
			{
				Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", versusType);
				Debug.Break();
				return Result.OK;
			}

			vs.rateInfo.currSeasonCurrPoint = reader.ReadInt32();					// 현재시즌 현재 승점
			vs.rateInfo.currRankRecord.userRank = reader.ReadInt32();				// 현재시즌 현재 랭킹
			vs.rateInfo.currRankRecord.successive = reader.ReadInt32();				// 현재시즌 현재 연승
			vs.rateInfo.currRankRecord.homerun = reader.ReadInt32();				// 현재시즌 현재 홈런
			vs.rateInfo.currRankRecord.strikeOut = reader.ReadInt32();				//  현재시즌 현재 탈삼진
			vs.rateInfo.prevRankRecord.userRank = reader.ReadInt32();				// 지난주 현재 랭킹
			vs.rateInfo.prevRankRecord.successive = reader.ReadInt32();				// 지난주 현재 연승
			vs.rateInfo.prevRankRecord.homerun = reader.ReadInt32();				// 지난주 현재 홈런
			vs.rateInfo.prevRankRecord.strikeOut = reader.ReadInt32();				// 지난주 현재 탈삼진
			vs.rateInfo.nWinCount = reader.ReadInt32();								// 이번주 승리수
			vs.rateInfo.nDrawCount = reader.ReadInt32();							// 이번주 무승부
			vs.rateInfo.nLoseCount = reader.ReadInt32();							// 이번주 패배수
			vs.rateInfo.nNowSuccessiveCount = reader.ReadInt32();					// 이번주 현재연승
			vs.rateInfo.nMaxSuccessiveCount = reader.ReadInt32();					// 이번주 최대연승
			vs.rateInfo.nBatterHomerunCount = reader.ReadInt32();					// 이번주 홈런갯수
			vs.rateInfo.nPitcherStrikeOutCount = reader.ReadInt32();				// 이번주 탈삼진갯수

			// A negative current streak is clamped to 0. Every other counter is stored exactly as
			// received.
			if (vs.rateInfo.nNowSuccessiveCount < 0) {
				vs.rateInfo.nNowSuccessiveCount = 0;
			}

			vs.penaltyPoint = reader.ReadInt32();									// 현재 패널티 포인트

			// The ranker list is replaced, not merged, and then sorted by UserRankInfo's own
			// ordering. After that the goal manager is cleaned up on every load that reaches this
			// point.
			vs.rankerInfos.Clear();
			byte rankerCount = reader.ReadByte();
			for (int iNo = 0; iNo < rankerCount; ++iNo)
			{
				UserRankInfo _urInfo = new UserRankInfo();
				_urInfo.ranking			= reader.ReadInt32();	// rank
				_urInfo.rankPoint		= reader.ReadInt32();	// rankingPoint
				_urInfo.prevRanking		= reader.ReadInt32();	// prevRanking
				_urInfo.userIndex		= reader.ReadInt32();	// userIndex
				_urInfo.userDevision	= reader.ReadByte();	// userDivision
				_urInfo.userTeamNo		= reader.ReadByte();	// userTeamNo
				_urInfo.userNational	= reader.ReadByte();	// userNational
				_urInfo.userTeamName	= reader.ReadString();	// userTeamName
				
				vs.rankerInfos.Add(_urInfo);
			}
			vs.rankerInfos.Sort();
			// 골정보 갱신...
			vs.vsGoalMgr.Cleanup ();

			return Result.OK;
		}

		/// <summary>
		/// Server-pushed weekly result for one mode; it takes no lock and leaves the waiting UI
		/// alone. All eight header fields are read before any check, so the reward list and point
		/// field that follow are always reached. modeType is set on every path so the caller can
		/// use it.
		/// </summary>
		public static Result OnRecv_E_VERSUS_WEEKLY_REWARD (PacketRead reader, out Versus.eModeType modeType)
		{
			int seasonNo = reader.ReadInt32();
			byte versusType = reader.ReadByte();
			int rankPoint	= reader.ReadInt32();
			int PlayCount = reader.ReadInt32();
			int nRank_Point = reader.ReadInt32();
			int nRank_Successive = reader.ReadInt32();
			int nRank_HomeRun = reader.ReadInt32();
			int nRank_StrikeOut = reader.ReadInt32();
			
			modeType = Versus.Utility.GetModeType( versusType );		//	타입선정

			// A season number of 0 or below skips storing the result. The reward loop and the
			// point change below still run.
			if( 0 < seasonNo )
			{
				VersusInfo vs = versusMgr.GetVersusInfo(modeType);
				if (vs == null)
				{
					Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", versusType);
					Debug.Break();
				}
				else
				{
					ResultInfo resultInfo	= new ResultInfo();
					resultInfo.seasonNo		= seasonNo;
					resultInfo.playCount	= PlayCount;
					resultInfo.rankPoint	= rankPoint;
					resultInfo.rank_Point	= nRank_Point;
					resultInfo.rank_Successive	= nRank_Successive;
					resultInfo.rank_HomeRun		= nRank_HomeRun;
					resultInfo.rank_StrikeOut	= nRank_StrikeOut;	// 결과셋팅

					vs.ApplyResultInfo(resultInfo);						// 이전결과정보 설정

					vs.ApplyRewardInfo(new RewardInfo());				// 보상정보 초기화 - 보상정보 초기화는 항상...

					// With 5 as the threshold, a PlayCount of 4 stores a false previous result,
					// and 5 or more stores true.
					if (5 <= PlayCount) vs.SetPrevResult(true);			// 1주 최소 5게임이상 플레이했는지 확인
					else				vs.SetPrevResult(false);
				}
			}

			//----------------------------------------------------------------------
			byte rewardCount = reader.ReadByte();
			// Each reward is an ID, a value and a type byte. The VersusInfo is looked up again for
			// every item, and items whose RewardItemEx reports isValid as false are dropped.
			for( int i = 0; i < rewardCount; ++i)
			{
				int rewardID	= reader.ReadInt32();
				int rewardValue	= reader.ReadInt32();
				byte rewardType = reader.ReadByte();

				VersusInfo vs = versusMgr.GetVersusInfo(Versus.Utility.GetModeType( versusType ));
				if(vs != null && vs.rewardInfo != null)
				{
					RewardInfo.RewardItemEx rewardItem = new RewardInfo.RewardItemEx( (RewardInfo.Type) rewardType, rewardID, rewardValue);
                    if (rewardItem.isValid)
                    {
                        vs.rewardInfo.rewardItems.Add(rewardItem);
                    }
				}
			}

			//----------------------------------------------------------------------
			long lPoint = reader.ReadInt64();
			userBase.Point_Change (lPoint);				// 보상 포인트

			return Result.OK;
		}
		#endregion
		#region 리얼타임VS 플레이어기록요청 PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD
		public static Result OnSend_R_VERSUS_PLAYER_RECORD ()
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD) == false)	return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD);
			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Rebuilds the per-player versus records. It clears them, then reads a batter list
		/// followed by a pitcher list. Both lists use the same block of 18 Int16 values per player,
		/// read into one shared array that each entry fully overwrites before use.
		/// </summary>
		public static Result OnRecv_A_VERSUS_PLAYER_RECORD (PacketRead reader)
		{
			WaitingUI.Active(false);
			Packet.Unlock (PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD);

			versusMgr.ResetPlayerRecords();
			VersusInfo vsInfo = null;
			// Every record made here is tagged with the team ID from Versus.Utility.userTeamID as
			// read at the start of this call.
			int curTeamID = Versus.Utility.userTeamID;
			int[] records = new int[18];

			//	타자 플레이어 성적 갯수 확인
			byte batter = reader.ReadByte();
			Debug.Log("##Versus PlayerRecord batter : "+batter);
			for (int index = 0; index < batter; ++index)
			{
				int uniqueID = reader.ReadInt32();
				byte versusType = reader.ReadByte();

				//	성적 받기
				for (int ix = 0; ix < 18; ++ix)
				{
					records[ix] = reader.ReadInt16();
				}

				//	vsInfo
				eModeType modeType = Versus.Utility.GetModeType(versusType);
				// vsInfo is reused while consecutive entries share a mode. This cache carries over
				// from the batter list into the pitcher list.
				if (vsInfo == null || vsInfo.modeType != modeType)
				{
					vsInfo = versusMgr.GetVersusInfo(modeType);
				}

				//	player 정보생성
				PlayerBase player = Manage.Utility.FindPlayerCard(uniqueID);
				// Entries whose card is not found locally, or whose mode has no VersusInfo, are
				// skipped after their bytes are read, which keeps the stream in step.
				if (player != null && vsInfo != null)
				{
					//	BatterRecord
					BatterRecord batterRecord = vsInfo.MakeBatterRecord(player.uniqueID, player.playerID, curTeamID);
					// Only the first 15 of the 18 values are applied to a batter, as
					// BatterRecord.Type 0 to 14. Indexes 15 to 17 are read but not used for
					// batters.
					for (int iNo = 0; iNo < 15; ++iNo)
					{
						batterRecord.SetRecord((BatterRecord.Type)iNo, records[iNo]);
					}
					batterRecord.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
				}
			}

			//	투수 플레이어 성적 갯수 확인
			byte pitcher = reader.ReadByte();
			Debug.Log("##Versus PlayerRecord pitcher : "+pitcher);
			for (int index = 0; index < pitcher; ++index)
			{
				int uniqueID = reader.ReadInt32();
				byte versusType = reader.ReadByte();

				//	성적 받기
				for (int ix = 0; ix < 18; ++ix)
				{
					records[ix] = reader.ReadInt16();
				}

				//	vsInfo
				eModeType modeType = Versus.Utility.GetModeType(versusType);
				if (vsInfo == null || vsInfo.modeType != modeType)
				{
					vsInfo = versusMgr.GetVersusInfo(modeType);
				}

				//	player 정보생성
				PlayerBase player = Manage.Utility.FindPlayerCard(uniqueID);
				if (player != null && vsInfo != null)
				{
					PitcherRecord pitcherRecord = vsInfo.MakePitcherRecord(player.uniqueID, player.playerID, curTeamID);
					// Pitchers use all 18 values, as PitcherRecord.Type 0 to 17.
					for (int iNo = 0; iNo < 18; ++iNo)
					{
						pitcherRecord.SetRecord((PitcherRecord.Type)iNo, records[iNo]);
					}
					pitcherRecord.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
				}
			}
			return Result.OK;
		}
		#endregion
		#region 리얼타임VS 종료보상요청 PROTOCOL_TYPE.E_VERSUS_REWARD_RESULT
		/// <summary>
		/// Server-pushed end-of-season result: one season number, then exactly two mode blocks,
		/// then a reward list. Each reward entry carries its own mode byte, so rewards can land in
		/// either mode. Season results are reset first. When the season number is 0 or below, the
		/// blocks are still read but not stored.
		/// </summary>
		public static Result OnRecv_E_VERSUS_REWARD_RESULT (PacketRead reader)
		{
			versusMgr.ResetSeasonResults();
			int _nSeasonNo = reader.ReadInt32();
			for (int i = 0; i < 2; ++i)
			{
				byte _btVsType	= reader.ReadByte();
				int PlayCount	= reader.ReadInt32();
				int _nRankPoint = reader.ReadInt32();
				int nRank_Point	= reader.ReadInt32();
				int nRank_Successive	= reader.ReadInt32();
				int nRank_HomeRun		= reader.ReadInt32();
				int nRank_StrikeOut		= reader.ReadInt32();

				if (0 < _nSeasonNo)
				{
					VersusInfo vs = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(_btVsType));
					if (vs == null)
					{
						Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", _btVsType);
						Debug.Break();
					}
					else
					{
						ResultInfo resultInfo = new ResultInfo();
						resultInfo.seasonNo		    = _nSeasonNo;
						resultInfo.playCount	    = PlayCount;
						resultInfo.rankPoint	    = _nRankPoint;
						resultInfo.rank_Point	    = nRank_Point;
						resultInfo.rank_Successive	= nRank_Successive;
						resultInfo.rank_HomeRun		= nRank_HomeRun;
						resultInfo.rank_StrikeOut	= nRank_StrikeOut;

						vs.ApplyResultInfo(resultInfo);						// 이전결과정보 설정

						vs.ApplyRewardInfo(new RewardInfo());				// 보상정보 초기화 - 보상정보 초기화는 항상...

						if (5 <= PlayCount) vs.SetPrevResult(true);			// 1주 최소 5게임이상 플레이했는지 확인
						else				vs.SetPrevResult(false);
					}
				}
			}
			// Reward fields come in the order mode, type, ID, value. The weekly event instead uses
			// ID, value, type and has no mode byte.
			byte _btRewardCount = reader.ReadByte();
			for (int i = 0; i < _btRewardCount; ++i)
			{
				byte _btMode  = reader.ReadByte();
				byte _btType = reader.ReadByte();
				int _nItemID = reader.ReadInt32();
				int _nItemValue = reader.ReadInt32();

				VersusInfo vs = versusMgr.GetVersusInfo(Versus.Utility.GetModeType(_btMode));
				if (vs != null && vs.rewardInfo != null)
				{
					RewardInfo.RewardItemEx rewardItem = new RewardInfo.RewardItemEx((RewardInfo.Type)_btType, _nItemID, _nItemValue);
                    if (rewardItem.isValid)
                    {
                        vs.rewardInfo.rewardItems.Add(rewardItem);
                    }
				}
			}
			long _lPoint = reader.ReadInt64();
			userBase.Point_Change(_lPoint);
			return Result.OK;
		}
		#endregion
		#region 리얼타임VS 입장권요청 PROTOCOL_TYPE.R_VERSUS_TICKET
		/// <summary>
		/// Sends the client's current ticket count. The reply updates the ticket ID and count
		/// through SetVersusTicketInfo only when its status byte is 0.
		/// </summary>
		public static Result OnSene_R_VERSUS_TICKET (int currentTickCount)
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_VERSUS_TICKET) == false)	return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_VERSUS_TICKET );
			writer.Serialize( currentTickCount );

			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		
		public static Result OnRecv_A_VERSUS_TICKET (PacketRead reader)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_VERSUS_TICKET);			

			WaitingUI.Active(false);

			byte _result = reader.ReadByte();
			Debug.LogWarning(string.Format("A_VERSUS_TICKET {0}", _result));

			if (_result == 0)
			{
				int _ticketId = reader.ReadInt32();
				int _ticketCount = reader.ReadInt32();

				//	입장권정보갱신.
				versusMgr.SetVersusTicketInfo (_ticketId, _ticketCount);
			}

			return new Result (_result);	
		}
		#endregion
		#region 리얼타임VS 순위유저정보요청 PROTOCOL_TYPE.R_VERSUS_RANKING_USER
		/// <summary>
		/// rankType is saved in versusMgr.tempRankTypeIdx before sending, because the reply handler
		/// falls back to it when the server's type byte is 0.
		/// </summary>
		public static Result OnSene_R_VERSUS_RANKING_USER (Match.PlayType playType, eRankType rankType)
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_VERSUS_RANKING_USER) == false)	return Result.Locked;
			
			WaitingUI.Active(true);
			versusMgr.tempRankTypeIdx = (byte)rankType;
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_VERSUS_RANKING_USER );
			writer.Serialize( Versus.Utility.GetVersusType(playType) );
			writer.Serialize( Versus.Utility.ConvertToRankTypeByByte(rankType) );
			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_VERSUS_RANKING_USER (PacketRead reader, out UserRankList rankInfos)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_VERSUS_RANKING_USER);

			WaitingUI.Active(false);

			byte _nMode = reader.ReadByte();
			byte _nType = reader.ReadByte();
			int nPage = 1;
			byte listCount	= reader.ReadByte();

			// A type byte of 0 reuses the rank type saved at send time; any other value goes
			// through ConvertToByteByRankType. The page is always 1, and listCount gives the list
			// size passed to the constructor.
			rankInfos = new UserRankList(
				Versus.Utility.GetModeType(_nMode),
				(0==_nType) ? (eRankType)versusMgr.tempRankTypeIdx : Versus.Utility.ConvertToByteByRankType( _nType ),
				nPage,
				(int)listCount
				);
			for ( int i = 0; i < listCount; ++i)
			{
				UserRankInfo userRanks	= new UserRankInfo();
				userRanks.ranking		= reader.ReadInt32();
				userRanks.rankPoint		= reader.ReadInt32();
				userRanks.prevRanking	= reader.ReadInt32();
				userRanks.userIndex		= reader.ReadInt32();
				userRanks.userDevision	= reader.ReadByte();
				userRanks.userTeamNo	= reader.ReadByte();
				userRanks.userNational	= reader.ReadByte();
				userRanks.userTeamName	= reader.ReadString();
				rankInfos.AddUserRankInfo( userRanks );
			}

			return Result.OK;
		}
		#endregion
		#region 리얼타임VS 매치기록요청 PROTOCOL_TYPE.R_VERSUS_HISTORY
		public static Result OnSend_R_VERSUS_HISTORY (Versus.eModeType modeType)
		{
            // 클라이언트에서 사용하지 않는 타입은 막음
            int nVsMode = 0;
            // Action and Simulation are sent as their own enum values. Friendly returns Locked
            // before any lock is taken. Any other mode leaves nVsMode at 0, so 0 is sent.
            switch(modeType)
            {
                case Versus.eModeType.Action:
                    nVsMode = (int)Versus.eModeType.Action;
                    break;
                case Versus.eModeType.Simulation:
                    nVsMode = (int)Versus.eModeType.Simulation;
                    break;
                case Versus.eModeType.Friendly:
                    return Result.Locked;       // 친선경기에서는 매치기록 제공 X
            }

			if (Packet.Lock (PROTOCOL_TYPE.R_VERSUS_HISTORY) == false)	return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_VERSUS_HISTORY );
            writer.Serialize( (byte)nVsMode );
			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		
		/// <summary>
		/// Replaces the history for the reply's mode. It reads the mode and two counts, clears
		/// vsHistory, adds the match-point and day-point lists, then passes the two counts to
		/// OnLoadEnding. A mode without VersusInfo or history returns Failed and leaves both lists
		/// unread.
		/// </summary>
		public static Result OnRecv_A_VERSUS_HISTORY (PacketRead reader, out Versus.eModeType modeType)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_VERSUS_HISTORY);
	
			WaitingUI.Active(false);

			byte _testMode = reader.ReadByte();
			int _randCount = reader.ReadInt32();
			int _matchCount = reader.ReadInt32();
			modeType = Versus.Utility.GetModeType(_testMode);
			VersusInfo vs = versusMgr.GetVersusInfo (modeType);
			if (vs == null || vs.vsHistory == null)
			{
				Debug.LogErrorFormat("[VERSUS] {0} find is failed!", _testMode);
				return Result.Failed;
			}
			vs.vsHistory.Cleanup();
			byte _matchPointCount = reader.ReadByte();

			for (int i = 0; i < _matchPointCount; ++i) 
			{
				MatchPoint _matchPoint = new MatchPoint();

				_matchPoint.vsTeamID		= reader.ReadInt32();
				_matchPoint.vsTeamName		= reader.ReadString();
				_matchPoint.vsTeamNational	= reader.ReadByte();
				_matchPoint.homeScore		= reader.ReadInt16();
				_matchPoint.awayScore		= reader.ReadInt16();
				_matchPoint.result			= reader.ReadByte();
				_matchPoint.rankPoint		= reader.ReadInt32();
				_matchPoint.matchType		= reader.ReadByte();

				vs.vsHistory.AddMatchPoint( _matchPoint );
			}
			byte dayPointCount = reader.ReadByte();

			for (int i = 0; i < dayPointCount; ++i) 
			{
				DayPoint _dayPoint = new DayPoint();

				_dayPoint.matchDay		= reader.ReadInt32();
				_dayPoint.rankPoint		= reader.ReadInt32();

				vs.vsHistory.AddDayPoint( _dayPoint );
			}
			vs.vsHistory.OnLoadEnding ( _randCount, _matchCount );

			return Result.OK;
		}
		#endregion
//----------------------------------------------------------------------
		#region 리얼타임VS 플레이 신청 PROTOCOL_TYPE.R_VERSUS_JOIN
		public static Result OnSend_R_VERSUS_JOIN (VersusSetInfo sInfo)
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_VERSUS_JOIN) == false)	return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_VERSUS_JOIN);
			writer.Serialize (sInfo.btRosterNum);
			writer.Serialize (sInfo.btVersusType);
			writer.Serialize ((byte)sInfo.ruleType);
			writer.Serialize ((byte)sInfo.inningType);
			// The last byte is the lineup's total overall for the chosen roster, cast to byte. In
			// C#'s default unchecked context a total of 300 would be sent as 44.
			writer.Serialize ((byte)(Manage.Utility.GetLineupTotalOverall (sInfo.btRosterNum)));

			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Only the status byte is read; it is logged and returned as the Result.
		/// </summary>
		public static Result OnRecv_A_VERSUS_JOIN (PacketRead reader)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_VERSUS_JOIN);

			WaitingUI.Active(false);

			byte _result = reader.ReadByte();
			Debug.LogWarning(string.Format("A_VERSUS_JOIN {0}", _result));

			return new Result (_result);
		}
		#endregion
		#region 리얼타임VS 플레이 취소 신청 PROTOCOL_TYPE.R_VERSUS_CANCEL
		public static Result OnSend_R_VERSUS_CANCEL ()
		{
			if (Packet.Lock (PROTOCOL_TYPE.R_VERSUS_CANCEL) == false)	return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_VERSUS_CANCEL);

			return writer.SendPacketEx () ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_VERSUS_CANCEL (PacketRead reader)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_VERSUS_CANCEL);

			WaitingUI.Active(false);

			byte _result = reader.ReadByte();
			Debug.LogWarning(string.Format("OnRecv_A_VERSUS_CANCEL {0}", _result));
			return new Result (_result);
		}
		/// <summary>
		/// Server-pushed cancel: one event byte, returned as the Result. It does not release the
		/// lock taken by OnSend_R_VERSUS_CANCEL.
		/// </summary>
		public static Result OnRecv_E_VERSUS_CANCEL (PacketRead reader)
		{
			byte _eventType = reader.ReadByte();

			return new Result (_eventType);
		}
		#endregion
		#region 리얼타임VS 매칭 완료 정보 수신 PROTOCOL_TYPE.E_VERSUS_MATCHING
		/// <summary>
		/// The event byte is handed back through eventType for the caller to branch on. The IP
		/// arrives as a UInt32, and the name is read with ReadStringA rather than the ReadString
		/// used elsewhere in this file.
		/// </summary>
		public static Result OnRecv_E_VERSUS_MATCHING (PacketRead reader, out int eventType)
		{
			byte _eventType = reader.ReadByte();

			//	매칭 정보, 클라이언트 연결 정보
			uint _ipAddress = reader.ReadUInt32();
			string _name	= reader.ReadStringA();
			ushort _port	= reader.ReadUInt16();

			eventType	  = (int)_eventType;	

			//	매치 정보는 이벤트 타입과 관계없이 항상 온다 - 연결ip, port 정보
			versusMgr.SetMatchInfo (_ipAddress, _name, _port);

			return Result.OK;
		}
		#endregion
		#region 리얼타임VS 매칭시 정보 수신 PROTOCAL_TYPE.E_VERSUS_MATCHSTART
		/// <summary>
		/// Corrects the ticket count held in vsDescInfo and the remaining recharge count of each
		/// listed card. Cards not found locally are skipped after their five bytes are read.
		/// </summary>
		public static Result OnRecv_E_VERSUS_MATCHSTART (PacketRead reader)
		{
			//	입장권 카운트, 입장권 사용시 입장 카운트를 보정
			int _ticketID 	= reader.ReadInt32();
			int _ticketCount= reader.ReadInt32();
			versusMgr.vsDescInfo.SetTicketCount(_ticketID, _ticketCount);
			byte _btRechargeCount = reader.ReadByte();
			for( int i = 0; i < _btRechargeCount; ++i )
			{
				int _nUniqueID = reader.ReadInt32();
				int _nRechargeCount = reader.ReadByte();
				PlayerBase _card = Manage.Utility.FindPlayerCard( _nUniqueID );
				if( _card != null )
				{
					_card.remainRecharter = _nRechargeCount;							//	선수카드 회복 카운트도 보정
				}
			}
			return Result.OK;
		}
		#endregion
		#region 연습경기 생성요청 PROTOCOL_TYPE.R_EXERCISE_CREATE
		/// <summary>
		/// Sends the open flag, versus type, inning and roster number, in that order. The reply
		/// echoes them back in the same order, with a stadium ID inserted before the roster number.
		/// </summary>
		public static Result OnSend_R_EXERCISE_CREATE(VersusSetInfo setInfo)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_CREATE) == false) return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_CREATE);
			writer.Serialize(setInfo.IsOpenMatch);
			writer.Serialize(setInfo.btVersusType);
			writer.Serialize(setInfo.btMatchInning);
            writer.Serialize(setInfo.btRosterNum);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_EXERCISE_CREATE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_CREATE);

			WaitingUI.Active(false);

			// On status 0, the echoed settings are written into the Friendly mode's setInfo. If
			// that VersusInfo is missing, they are left unread and only the status is returned.
			byte result = reader.ReadByte();
			if (result == 0)
			{
				VersusInfo _vs = versusMgr.GetVersusInfo(eModeType.Friendly);
				if (_vs != null)
				{
					_vs.setInfo.IsOpenMatch		= reader.ReadByte();
					_vs.setInfo.btVersusType	= reader.ReadByte();
					_vs.setInfo.btMatchInning	= reader.ReadByte();
					_vs.setInfo.nStadiumID		= reader.ReadInt32();
                    _vs.setInfo.btRosterNum     = reader.ReadByte();
				}
			}
			return new Result(result);
		}
		#endregion

        #region 친선전 퀵매치 PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN

        /// <summary>
        /// Same fields as the create request, minus the open flag. The reply carries only a status
        /// byte, so no settings are copied back.
        /// </summary>
        public static Result OnSend_R_EXERCISE_QUICK_JOIN(VersusSetInfo setInfo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN) == false) return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN);
            writer.Serialize(setInfo.btVersusType);
            writer.Serialize(setInfo.btMatchInning);
            writer.Serialize(setInfo.btRosterNum);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_QUICK_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN);

            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            return new Result(result);
        }
        #endregion
	}
}
