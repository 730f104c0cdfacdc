/*
 * Translates the turn-based versus mode's network traffic between byte packets and client state.
 * Receive handlers read fields in a fixed wire order and fill turnVsMgr, userBase and per-match
 * loaders, while send handlers serialize requests and in-game results. Each OnSend_R_ request
 * takes a per-protocol Packet.Lock and shows WaitingUI, and every OnRecv_A_ handler releases both
 * before reading its result byte. Full match snapshots are parsed into a Match.DataLoader and
 * Match.GameLoader, then applied to turnVsMgr.matchDataMgr in the order ApplyMatchData,
 * ApplyGameLoader, then results or records. Fields carry no tags, so every read must match the
 * server's layout exactly: one skipped or extra read shifts all later fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net;
using Manage;
using Match;
using TurnVersus;
//////////////////////////////////////////////////////////////////////////

/********************************************************************/
namespace Net
{
    public static partial class GProtocol
    {
        //---------------------------------------------------------------------------------------------
        // 턴 베르세스 유저 정보 요청 
        //---------------------------------------------------------------------------------------------
        public static Result OnRecv_A_TURNVERSUS_USER_INFO(PacketRead reader)
        {
            // Releases the request lock and hides the waiting UI before anything else, so both
            // happen even when the result byte reports failure and nothing further is read.
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO);
            WaitingUI.Active(false);

            // boResult
            byte result = reader.ReadByte();
            // The payload is read only on success; on any other result it is left unread and the
            // returned Result carries the code.
            if (result == (byte)PACKET_COMMON_RESULT.prSUCCESS)
            {
                // 주차 기본 정보.
                turnVsMgr.weeklyInfo.weeklyNo       = reader.ReadInt32();       // 주차
                turnVsMgr.weeklyInfo.activePoint    = reader.ReadInt32();       // 활동 포인트
                // weeklyRecord takes exactly eight Int32 values in slots 0 to 7; the inning-end
                // handler later adds its per-inning counts to the same slots in the same order.
                turnVsMgr.weeklyInfo.weeklyRecord[0]= reader.ReadInt32();       // 주차 기록
                turnVsMgr.weeklyInfo.weeklyRecord[1]= reader.ReadInt32();
                turnVsMgr.weeklyInfo.weeklyRecord[2]= reader.ReadInt32();
                turnVsMgr.weeklyInfo.weeklyRecord[3]= reader.ReadInt32();
                turnVsMgr.weeklyInfo.weeklyRecord[4]= reader.ReadInt32();
                turnVsMgr.weeklyInfo.weeklyRecord[5]= reader.ReadInt32();
                turnVsMgr.weeklyInfo.weeklyRecord[6]= reader.ReadInt32();
                turnVsMgr.weeklyInfo.weeklyRecord[7]= reader.ReadInt32();
                // The remaining time arrives as an Int32 and goes through SetRemainTime rather
                // than being stored directly.
                turnVsMgr.weeklyInfo.SetRemainTime( reader.ReadInt32() );       // 남은 시간

                // 진행중 경기 정보.
                byte listCount = reader.ReadByte();

                // Cleared before the loop so the list is replaced, not appended to; a count of
                // zero leaves it empty. The count is a byte, so at most 255 matches.
                turnVsMgr.ClearMatchInfo();
                for (int i = 0; i < listCount; i++)
                {
                    // Current-match entries carry inning, turn timer and check state that history
                    // entries below lack; each loop must keep its own field set to stay aligned
                    // with the stream.
                    var matchInfo           = new MatchInfo();
                    matchInfo.matchIDx      = reader.ReadUInt32();                  // 매치 인덱스
                    matchInfo.otherTeamName = reader.ReadString();                  // 상대팀 이름
                    matchInfo.otherTeamID   = reader.ReadByte();                    // 상대팀 로고 ID
                    matchInfo.countryCode   = reader.ReadByte();                    // 상대팀 국가 코드
                    matchInfo.inning        = reader.ReadByte();                    // 진행 이닝
                    matchInfo.inningType    = (InningType)reader.ReadByte();        // 초,말
                    matchInfo.awayUserIDx   = reader.ReadInt32();                   // 원정팀 사용자 Idx
                    matchInfo.homeUserIDx   = reader.ReadInt32();                   // 홈팀 사용자 Idx
                    matchInfo.awayTeamScore = reader.ReadInt16();                   // 원정팀 득점
                    matchInfo.homeTeamScore = reader.ReadInt16();                   // 홈팀 득점
                    matchInfo.latestInningScore = reader.ReadInt16();               // 직전 이닝 득점
                    matchInfo.remainTurnTime    = reader.ReadDouble();              // 턴 남은 시간 (단위: 초)
                    matchInfo.pushInningType    = (InningType)reader.ReadByte();    // '체크'된 이닝 정보 // InningType.None=미체크, InningType.Top=초체크, InningType.Bottom=말체크

                    // Adjust runs after every field is set and before the entry is handed to
                    // turnVsMgr.
                    matchInfo.Adjust();
                    turnVsMgr.AddMatchInfo(matchInfo);
                }

                // 지난 경기 정보 (리스트용).
                listCount = reader.ReadByte();

                // History is replaced the same way, using a second byte count that follows the
                // whole current-match list.
                turnVsMgr.ClearHistoryMatchInfo();
                for (int i = 0; i < listCount; i++)
                {
                    // History entries end after the two scores, with no inning, timer or check
                    // fields.
                    var matchInfo           = new MatchInfo();
                    matchInfo.matchIDx      = reader.ReadUInt32();                  // 매치 인덱스
                    matchInfo.otherTeamName = reader.ReadString();                  // 상대팀 이름
                    matchInfo.otherTeamID   = reader.ReadByte();                    // 상대팀 로고 ID
                    matchInfo.countryCode   = reader.ReadByte();                    // 상대팀 국가 코드
                    matchInfo.awayUserIDx   = reader.ReadInt32();                   // 원정팀 사용자 Idx
                    matchInfo.homeUserIDx   = reader.ReadInt32();                   // 홈팀 사용자 Idx
                    matchInfo.awayTeamScore = reader.ReadInt16();                   // 원정팀 득점
                    matchInfo.homeTeamScore = reader.ReadInt16();                   // 홈팀 득점

                    matchInfo.Adjust();
                    turnVsMgr.AddHistoryMatchInfo(matchInfo);
                }
            }
            // The raw result byte is wrapped so callers can tell success from a server error code.
            return new Result(result);
        }

        // 주차 보상 수령 랭킹 보상 리스트  
        public static Result OnRecv_E_TURNVERSUS_REWARD(PacketRead reader)
        {
            // 주차 결과.
            var weekResult = new WeeklyResult();
            // No lock is released and no result byte is read here: the payload starts directly
            // with the week number, and the handler always returns Result.OK.
            weekResult.weeklyNo = reader.ReadInt32();           // 주차 번호
            weekResult.activePoint = reader.ReadInt32();        // 획득한 활동 포인트
            weekResult.weeklyRecord[0] = reader.ReadInt32();    // 주차 기록
            weekResult.weeklyRecord[1] = reader.ReadInt32();
            weekResult.weeklyRecord[2] = reader.ReadInt32();
            weekResult.weeklyRecord[3] = reader.ReadInt32();
            weekResult.weeklyRecord[4] = reader.ReadInt32();
            weekResult.weeklyRecord[5] = reader.ReadInt32();
            weekResult.weeklyRecord[6] = reader.ReadInt32();
            weekResult.weeklyRecord[7] = reader.ReadInt32();
            weekResult.rewardGold = reader.ReadInt32();         // 보상 골드

            // The held point balance is an Int64 sitting between the reward gold and the item
            // list; its position in the stream is fixed.
            long uPoint = reader.ReadInt64();                   // 보유 포인트(연습 재화)

            // 서버에서 받은 보상 목록( 아이템 )
            byte reward_list_cnt = reader.ReadByte();
            // Capacity comes from the one-byte count, so up to 255 reward items; a zero count
            // gives an empty list, not null.
            weekResult.rewardItems = new List<ItemUnit>(reward_list_cnt);
            for (int i = 0; i < reward_list_cnt; i++)
            {
                ItemUnit item;
                item = new ItemUnit();
                item.itemID     = reader.ReadInt32();
                item.itemCount  = reader.ReadInt32();
                weekResult.rewardItems.Add(item);       // 보상 아이템
            }

            // InitPrevExchange is called before Point_Change, the same order the inning-end
            // handler uses, and the week result is stored only after the points are updated.
            userBase.InitPrevExchange();
            userBase.Point_Change(uPoint);
            turnVsMgr.SetWeeklyResult(weekResult);

            return Result.OK;
        }

        //---------------------------------------------------------------------------------------------
        // 턴 베르세스 경기 정보 요청 
        //---------------------------------------------------------------------------------------------
        public static Result OnSend_R_TURNVERSUS_MATCH_INFO(uint matchIDx)
        {
            // If the lock is already held, returns Locked without sending and without touching the
            // waiting UI.
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO))
                return Result.Locked;           // 잠금 상태
            WaitingUI.Active(true);

            // The request body is only the four-byte match index.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(matchIDx);     //  매치 인덱스
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        
        /// <summary>
        /// Reads a match snapshot into fresh loaders, applies them to the shared matchDataMgr, then
        /// stores a MatchInfoEx built from the computed result and empties the manager with
        /// Destroy.
        /// </summary>
        public static Result OnRecv_A_TURNVERSUS_MATCH_INFO(PacketRead reader, ref uint matchIDx)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO);
            WaitingUI.Active(false);

            // boResult
            byte result = reader.ReadByte();
            if (result == (byte)PACKET_COMMON_RESULT.prSUCCESS)
            {
                // New loaders are created for each answer; only turnVsMgr.matchDataMgr is shared
                // between calls.
                var dataLoader = new Match.DataLoader();
                var gameLoader = new Match.GameLoader();

                // matchIDx is a ref parameter, so the caller's value is overwritten with the
                // server's index as soon as it is read, even if later steps fail.
                matchIDx = reader.ReadUInt32();                         // 매치
                // victoryType is used only at the end, where any value above zero marks the match
                // as ended.
                int     victoryType     = reader.ReadByte();            // 승리 타입
                int     playInning      = reader.ReadByte();            // 진행 이닝
                int     playInningType  = reader.ReadByte();            // 초, 말
                string  awayTeamName    = reader.ReadString();          // 상대팀 이름
                string  HomeTeamName    = reader.ReadString();          // 홈팀 이름
                int     awayUserID      = reader.ReadInt32();           // 어웨이팀 userIDx
                int     homeUserID      = reader.ReadInt32();           // 홈팀 userIDx
                int     awayTeamNO      = reader.ReadByte();            // 라운드, 팀 번호
                int     homeTeamNO      = reader.ReadByte();            // 라운드, 팀 번호
                int     awayCountryCode = reader.ReadByte();            // 어웨이팀 국가 코드
                int     homeCountryCode = reader.ReadByte();            // 홈팀 국가 코드

                // The uint index is cast to int for gameNo, so values above int.MaxValue become
                // negative.
                dataLoader.gameNo = (int)matchIDx;
                // User IDs, and team IDs below, are written to both loaders in one chained
                // assignment so the data and game sides hold the same value.
                dataLoader.awayTeamData.userID	= gameLoader.awayTeamInfo.userID	= awayUserID;
                dataLoader.homeTeamData.userID	= gameLoader.homeTeamInfo.userID	= homeUserID;

                dataLoader.awayTeamData.countryCode = awayCountryCode;
                dataLoader.homeTeamData.countryCode = homeCountryCode;

                // Home is set to the opposite of away, so if the local key matches neither user
                // ID, the home team is still marked as the user's team.
                dataLoader.awayTeamData.isUserTeam = userBase.nUserKey == awayUserID;   // 내 팀
                dataLoader.homeTeamData.isUserTeam = !dataLoader.awayTeamData.isUserTeam;

                // 팀 번호를 팀 ID로 변환
                dataLoader.awayTeamData.teamID = gameLoader.awayTeamInfo.teamID	= Manage.Utility.GetTeamIDFromTeamNO(awayTeamNO);
                dataLoader.homeTeamData.teamID = gameLoader.homeTeamInfo.teamID	= Manage.Utility.GetTeamIDFromTeamNO(homeTeamNO);

                // 팀 이름
                dataLoader.homeTeamData.teamName = HomeTeamName;
                dataLoader.awayTeamData.teamName = awayTeamName;

                // 팀 ID로 구장 ID 가져오기
                dataLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID( dataLoader.homeTeamData.teamID );

                // 경기 진행 이닝, 타입
                gameLoader.playInning       = playInning;
                // The inning type byte is cast straight to InningType with no range check.
                gameLoader.playInningType   = (InningType)playInningType;

                // 시작 선수들 (1회용으로 빌드시에만 선수 정보에 있는 값을 사용한다.)
                dataLoader.awayTeamData.starter = reader.ReadByte();
                // Starter bytes come after the team fields and before the pitcher IDs; moving any
                // of these reads would misalign the rest.
                dataLoader.homeTeamData.starter = reader.ReadByte();

                // 승리,패배,세이브 투수.
                gameLoader.winPitcherID    = reader.ReadInt32();
                gameLoader.losePitcherID   = reader.ReadInt32();
                gameLoader.savePitcherID   = reader.ReadInt32();

                // 이닝스코어.
                
                short inningScoreCnt = reader.ReadInt16();
                // The count is an Int16 here, unlike the byte counts of the list helpers. Top
                // halves go to the away team and Bottom halves to the home team; any other type is
                // read and dropped. For example, entries (1, Top, 2) and (1, Bottom, 0) give away
                // [inning 1: 2] and home [inning 1: 0].
                for (int i = 0; i < inningScoreCnt; i++)
                {
                    int     inning      = reader.ReadByte();
                    int     inningType  = reader.ReadByte();
                    int     rScore      = reader.ReadInt16();

                    switch ((InningType)inningType)
                    {
                        case InningType.Top:
                            // ※ OK : 초,말 두번에 걸쳐서 이닝 스코어가 돌아온다.
                            gameLoader.awayTeamInfo.inningScore.Add( new xInningScore(inning, rScore) );
                            break;
                        case InningType.Bottom:
                            gameLoader.homeTeamInfo.inningScore.Add( new xInningScore(inning, rScore) );
                            break;
                    }
                }

                // 출전 리스트.
                OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out dataLoader.awayTeamData.players);
                // Player lists must be read before stats, since the stat reader finds players by
                // uniqueID in these lists.
                OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out dataLoader.homeTeamData.players);

                // 선수 스탯.
                OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref dataLoader.awayTeamData.players);
                OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref dataLoader.homeTeamData.players);

                // 선수 교체.
                OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out gameLoader.awayTeamInfo.changeDatas);
                // Substitutions go into the game loader, while the players stay in the data loader
                // until they are copied below.
                OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out gameLoader.homeTeamInfo.changeDatas);

                // 선수 기록.
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gameLoader.awayTeamInfo.pitcherRecords);
                // The four record lists come in the fixed order away pitcher, away batter, home
                // pitcher, home batter; the turn-end sender packs them in that same order.
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gameLoader.awayTeamInfo.batterRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gameLoader.homeTeamInfo.pitcherRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gameLoader.homeTeamInfo.batterRecords);

                // 경기 정보.
                OnRead_A_TURNVERSUS_MATCH_SITUATION(reader, out gameLoader.gameSituation);

                // matchDataMgr is also used by the play handler; this path empties it with Destroy
                // after extracting the result.
                DataManager dMgr = turnVsMgr.matchDataMgr;
                // ApplyGameLoader and the result step run only when ApplyMatchData succeeds; a
                // failure logs and pauses the Unity editor through Debug.Break.
                if (dataLoader.ApplyMatchData(dMgr))
                {
                    dMgr.ApplyGameLoader(gameLoader);

                    // 경방에서 처리한다.
                    gameLoader.awayTeamInfo.players = new List<xPlayerData>( dataLoader.awayTeamData.players.Count );
                    // Players are added to new lists on the game loader after ApplyGameLoader and
                    // before ApplyMatchResult, so the game loader holds the same player objects
                    // when the result is computed.
                    foreach (var player in dataLoader.awayTeamData.players)
                        gameLoader.awayTeamInfo.players.Add(player);

                    gameLoader.homeTeamInfo.players = new List<xPlayerData>( dataLoader.homeTeamData.players.Count );
                    foreach (var player in dataLoader.homeTeamData.players)
                        gameLoader.homeTeamInfo.players.Add(player);

                    if (gameLoader.ApplyMatchResult(dMgr))
                    {
                        // 경기 정보 (구조체) 생성.
                        var matchInfoEx = new MatchInfoEx();
                        matchInfoEx.matchIDx     = matchIDx;
                        matchInfoEx.isMatchEnd   = 0 < victoryType ? true : false ;
                        matchInfoEx.awayTeamInfo = dMgr.teamMgr.awayTeam;
                        matchInfoEx.homeTeamInfo = dMgr.teamMgr.homeTeam;
                        matchInfoEx.matchResult  = new GameResult();
                        // The result is copied into a new GameResult before Destroy, which must
                        // follow every read from dMgr.
                        dMgr.gameResult.CopyTo(matchInfoEx.matchResult);

                        dMgr.Destroy(); // ※ 주의 : 사용 후 삭제.

                        // 경기 정보 (구조체) 저장.
                        turnVsMgr.AddMatchInfoEx(matchInfoEx, true);
                    }
                }
                else
                {
                    Debug.LogError(@"!!!--ERROR--!!!");
                    Debug.Break();
                }
            }
            return new Result(result);
        }

        //---------------------------------------------------------------------------------------------
        // 턴 베르세스 플레이 경기 정보 요청 
        //---------------------------------------------------------------------------------------------
        public static Result OnSend_R_TURNVERSUS_MATCH_PLAY(byte btIsMatching, byte btRosterNo, uint matchIDx)
        {
            // Same lock pattern as the match-info request: a held lock returns Locked with nothing
            // sent.
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY))
                return Result.Locked;           // 잠금 상태
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(btIsMatching); // 진행중인 이닝 없으면 선정해서 보낸다.
            writer.Serialize(btRosterNo);   // 로스터 번호
            writer.Serialize(matchIDx);     // 매치 인덱스
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Loads a match for playing a turn. Unlike the info answer, it also reads decks, uniforms,
        /// batter indexes, hold states, pitch counts and synergies, and it ends by building real
        /// player records instead of storing a MatchInfoEx.
        /// </summary>
        public static Result OnRecv_A_TURNVERSUS_MATCH_PLAY(PacketRead reader, ref uint matchIDx)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY);
            WaitingUI.Active(false);

            // boResult
            byte result = reader.ReadByte();
            if (result == (byte)PACKET_COMMON_RESULT.prSUCCESS)
            {
                var dataLoader = new Match.DataLoader();
                var gameLoader = new Match.GameLoader();

                // A zero byte sets isContinue to true; any nonzero byte sets it to false.
                gameLoader.isContinue      = reader.ReadByte() == 0 ? true : false ;    // success_int4 [ 0, second ]

                matchIDx = reader.ReadUInt32();                                         // 매치
                gameLoader.playInning       = reader.ReadByte();                        // 진행 이닝
                gameLoader.playInningType   = (InningType)reader.ReadByte();            // 초, 말
                string  awayTeamName    = reader.ReadString();                          // 상대팀 이름
                string  homeTeamName    = reader.ReadString();                          // 홈팀 이름
                int     awayUserID      = reader.ReadInt32();                           // 어웨이팀 userIDx
                int     homeUserID      = reader.ReadInt32();                           // 홈팀 userIDx
                int     awayTeamNO      = reader.ReadByte();                            // 라운드, 팀 번호
                int     homeTeamNO      = reader.ReadByte();                            // 라운드, 팀 번호
                int     awayCountryCode = reader.ReadByte();                            // 어웨이팀 국가 코드
                int     homeCountryCode = reader.ReadByte();                            // 홈팀 국가 코드

                dataLoader.gameNo = (int)matchIDx;
                // The user's side follows the half-inning to play: Top makes away the user's team,
                // Bottom makes home the user's team, and any other type marks neither.
                dataLoader.awayTeamData.isUserTeam = gameLoader.playInningType == InningType.Top;       // 원정팀
                dataLoader.homeTeamData.isUserTeam = gameLoader.playInningType == InningType.Bottom;    // 홈팀

                dataLoader.awayTeamData.userID	= gameLoader.awayTeamInfo.userID	= awayUserID;
                dataLoader.homeTeamData.userID	= gameLoader.homeTeamInfo.userID	= homeUserID;

                // 팀 번호를 팀 ID로 변환
                dataLoader.awayTeamData.teamID = gameLoader.awayTeamInfo.teamID	= Manage.Utility.GetTeamIDFromTeamNO(awayTeamNO);
                dataLoader.homeTeamData.teamID = gameLoader.homeTeamInfo.teamID	= Manage.Utility.GetTeamIDFromTeamNO(homeTeamNO);
                dataLoader.awayTeamData.countryCode = awayCountryCode;
                dataLoader.homeTeamData.countryCode = homeCountryCode;

                // 팀 이름
                dataLoader.homeTeamData.teamName = homeTeamName;
                dataLoader.awayTeamData.teamName = awayTeamName;

                // 팀 ID로 구장 ID 가져오기
                dataLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID( dataLoader.homeTeamData.teamID );

                // Deck
                OnRead_TEAMDECK(reader, ref dataLoader.awayTeamData.teamDeckIDs);
                // Decks are read by OnRead_TEAMDECK into each team's deck ID list, away first.
                OnRead_TEAMDECK(reader, ref dataLoader.homeTeamData.teamDeckIDs);

                // 유니폼.
                int awayTeamUniformID = reader.ReadInt32();
                // The uniform Int32 is read before the null check, so the stream stays aligned
                // even when the team data is null and nothing is set.
                var awayTeamData = dataLoader.awayTeamData;
                if (awayTeamData != null)
                {
                    awayTeamData.teamUniformID = Manage.Utility.GetUniformSpecID(awayTeamUniformID);
                    // The spec ID derived from the raw value is combined with the field side and
                    // team ID to pick the in-game uniform; the away side uses FieldType.Away and
                    // fills awayUniformID.
                    awayTeamData.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, awayTeamData.teamUniformID, awayTeamData.teamID);
                }

                int homeTeamUniformID = reader.ReadInt32();
                var homeTeamData = dataLoader.homeTeamData;
                if (homeTeamData != null)
                {
                    homeTeamData.teamUniformID = Manage.Utility.GetUniformSpecID(homeTeamUniformID);
                    // Home mirrors away with FieldType.Home and fills homeUniformID.
                    homeTeamData.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, homeTeamData.teamUniformID, homeTeamData.teamID);
                }

                // 현재 공격, 수비의 타격순서.
                gameLoader.awayTeamInfo.batterIndex = reader.ReadByte();
                // Batter indexes, starters, hold states and pitch counts all come in
                // away-then-home pairs; pitch counts are Int32 and the others are bytes.
                gameLoader.homeTeamInfo.batterIndex = reader.ReadByte();

                // 시작 선수들 (1회용으로 빌드시에만 선수 정보에 있는 값을 사용한다.)
                dataLoader.awayTeamData.starter = reader.ReadByte();
                dataLoader.homeTeamData.starter = reader.ReadByte();

                // 홀딩 상태
                gameLoader.awayTeamInfo.holdCondition = reader.ReadByte();
                gameLoader.homeTeamInfo.holdCondition = reader.ReadByte();

                // 투구 수
                gameLoader.awayTeamInfo.pitchCount = reader.ReadInt32();
                gameLoader.homeTeamInfo.pitchCount = reader.ReadInt32();

                // 이닝스코어.
                short inningScoreCnt = reader.ReadInt16();
                // Same inning-score decoding as the info answer: an Int16 count, Top to away,
                // Bottom to home, other types dropped.
                for (int i = 0; i < inningScoreCnt; i++)
                {
                    int     inning      = reader.ReadByte();
                    int     inningType  = reader.ReadByte();
                    int     rScore      = reader.ReadInt16();

                    switch ((InningType)inningType)
                    {
                        case InningType.Top:
                            // ※ OK : 초,말 두번에 걸쳐서 이닝 스코어가 돌아온다.
                            gameLoader.awayTeamInfo.inningScore.Add( new xInningScore(inning, rScore) );
                            break;
                        case InningType.Bottom:
                            gameLoader.homeTeamInfo.inningScore.Add( new xInningScore(inning, rScore) );
                            break;
                    }
                }

                // 출전 리스트.
                OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out dataLoader.awayTeamData.players);
                OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out dataLoader.homeTeamData.players);

                // 시너지.
                OnRead_A_TURNVERSUS_MATCH_SYNERGY(reader, ref dataLoader.awayTeamData.synergyIDs);
                // Synergies sit between the player lists and the stats in this answer only; the
                // info answer has no synergy block.
                OnRead_A_TURNVERSUS_MATCH_SYNERGY(reader, ref dataLoader.homeTeamData.synergyIDs);

                // 선수 스탯.
                OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref dataLoader.awayTeamData.players);
                OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref dataLoader.homeTeamData.players);

                // 선수 교체.
                OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out gameLoader.awayTeamInfo.changeDatas);
                OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out gameLoader.homeTeamInfo.changeDatas);

                // 선수 기록.
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gameLoader.awayTeamInfo.pitcherRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gameLoader.awayTeamInfo.batterRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gameLoader.homeTeamInfo.pitcherRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gameLoader.homeTeamInfo.batterRecords);

                // 경기 정보.
                OnRead_A_TURNVERSUS_MATCH_SITUATION(reader, out gameLoader.gameSituation);
											  
                DataManager dMgr = turnVsMgr.matchDataMgr;
                // On success, records are built for away and then home; because of the
                // short-circuit ||, a failed away build skips the home build and goes straight to
                // the error log.
                if (dataLoader.ApplyMatchData(dMgr))
                {
                    dMgr.ApplyGameLoader(gameLoader);

                    if (!TurnVersus.Utility.BuildRealPlayerRecords(dMgr, FieldType.Away) ||
                        !TurnVersus.Utility.BuildRealPlayerRecords(dMgr, FieldType.Home))
                    {
                        Debug.LogError(@"!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }
                else
                {
                    Debug.LogError(@"!!!--ERROR--!!!");
                    Debug.Break();
                }
            }
            return new Result(result);
        }

        //---------------------------------------------------------------------------------------------
        // 선수 리스트 읽어오기.
        static void OnRead_A_TURNVERSUS_MATCH_P_LIST(
            PacketRead              reader,
            out List<xPlayerData>   list)
        {
            // The count is a byte, so 0 to 255 players; a zero count still gives an empty list.
            int listCount = reader.ReadByte();
            list = new List<xPlayerData>(listCount);

            for (int i = 0; i < listCount; i++)
            {
                var playerData = new xPlayerData();

                playerData.uniqueID     = reader.ReadInt32();
                playerData.playerID     = reader.ReadInt32();
                playerData.enchant      = reader.ReadByte();
                playerData.skillID      = reader.ReadInt32();
                playerData.exp          = reader.ReadInt32();
                // Any nonzero byte counts as rental.
                playerData.isRental     = reader.ReadByte() > 0 ? true : false ;
                playerData.staminaScaling = reader.ReadUInt16();
                playerData.condition    = reader.ReadByte();

                // Exactly six equipment IDs follow each player, always six Int32 reads whether or
                // not the slots are filled.
                playerData.equipItemIDs = new int[6];
                for (int j = 0; j < 6; j++)
                {
                    playerData.equipItemIDs[j] = reader.ReadInt32();
                }
                
                // Pitcher and batter position and index bytes close each entry; their order is
                // part of the wire layout.
                playerData.pitcher_pos  = reader.ReadByte();
                playerData.pitcher_idx  = reader.ReadByte();
                playerData.batter_pos   = reader.ReadByte();
                playerData.batter_idx   = reader.ReadByte();

                list.Add( playerData );
            }
        }

        ///@brief 선수 스테이터스 변경치 읽어오기.
        static void OnRead_A_TURNVERSUS_MATCH_P_STAT(
            PacketRead              reader,
            ref List<xPlayerData>   list)
        {
            // Each entry is uniqueID, stat type, then value. For example, entries for uniqueIDs 7,
            // 7, 9 scan the list twice, not three times, and both entries for 7 go to the same
            // player.
            int listCount = reader.ReadByte();

            xPlayerData findedPlayer = null;
            for (int i = 0; i < listCount; i++)
            {
                int     selectedUniqueIdx   = reader.ReadInt32();
                int     selectedStatType    = reader.ReadByte();
                // The added value is a byte, 0 to 255, and is passed with the stat type to
                // SetAddStat.
                int     addValue            = reader.ReadByte();

                // 추가 능력치는 Index 순서로 패킷에 오기 때문에
                // 이전 Unique Index와 같으면... 찾을 필요가 없다.
                if ((null == findedPlayer) || (findedPlayer.uniqueID != selectedUniqueIdx))
                {
                    // No break, so with duplicate uniqueIDs the last match wins. An unknown id
                    // leaves findedPlayer null, and its stat is dropped.
                    findedPlayer = null;
                    foreach (var player in list)
                    {
                        if (player.uniqueID == selectedUniqueIdx)
                        {
                            findedPlayer = player;
                        }
                    }
                }

                if (findedPlayer != null)
                {
                    findedPlayer.SetAddStat(selectedStatType, addValue);
                }
            }
        }

        // 선수 교체 리스트.
        static void OnRead_A_TURNVERSUS_MATCH_P_CHANGE(
            PacketRead                  reader,
            out List<xChangeData>       list)
        {
            int listCount = reader.ReadByte();
            list = new List<xChangeData>(listCount);

            for (int i = 0; i < listCount; i++)
            {
                var changeData      = new xChangeData();
                changeData.seqNO    = reader.ReadInt32();           // 순차 번호.
                changeData.outPlayerID  = reader.ReadInt32();
                changeData.inPlayerID   = reader.ReadInt32();
                
                list.Add( changeData );
            }
            
            // Sorting with xChangeData.Compare happens only for two or more entries, since zero or
            // one entry needs no ordering.
            if (1 < listCount)
                list.Sort(xChangeData.Compare);     // 순차 번호에 따른 소팅
        }

        ///@brief 적용팀 시너지.
        static void OnRead_A_TURNVERSUS_MATCH_SYNERGY(
            PacketRead  reader,
            ref Synergy.IDs list)
        {
            // Appends to the list passed by ref without clearing it, so any IDs already in it are
            // kept ahead of the new ones.
            int listCount = reader.ReadByte();

            for (int i = 0; i < listCount; i++)
            {
                list.Add( reader.ReadInt32() );
            }
        }
        
        // 선수 기록(타자,투수).
        static void OnRead_A_TURNVERSUS_MATCH_P_RECORD(
            PacketRead              reader,
            out List<xPlayerRecord>   list)
        {
            int listCount = reader.ReadByte();
            list = new List<xPlayerRecord>(listCount);

            for (int i = 0; i < listCount; i++)
            {
                // C# evaluates arguments left to right, so the Int32 player ID is read before the
                // type and value bytes, matching wire order.
                list.Add( new xPlayerRecord(     reader.ReadInt32(), // playerID
                                                 reader.ReadByte(),  // recordType
                                                 reader.ReadByte()) ); // recordValue
            }
        }
        
        // 선수 기록(연속).
        static void OnRead_A_TURNVERSUS_MATCH_P_STREAK(
            PacketRead              reader,
            out List<xStreakRecord> list)
        {
            // Each entry is an Int32 player ID, a byte type, then value and max as UInt16 (0 to
            // 65535), paired into a StreakRecord.Value.
            int listCount = reader.ReadByte();
            list = new List<xStreakRecord>(listCount);

            for (int i = 0; i < listCount; i++)
            {
                int     playerID    = reader.ReadInt32();
                int     streakType  = reader.ReadByte();
                int     streakValue = reader.ReadUInt16();
                int     streakMax   = reader.ReadUInt16();

                list.Add( new xStreakRecord(
                    playerID, streakType, new StreakRecord.Value(streakValue, streakMax)) );
            }
        }
        
        // 경기 정보
        static void OnRead_A_TURNVERSUS_MATCH_SITUATION(
            PacketRead              reader,
            out GameSituation  data)
        {
            // The one-byte count sizes the GameSituation. Each entry is passed to Happend as soon
            // as it is read, and Sort runs once after all entries are added.
            int dataCount = reader.ReadByte();
            data = new GameSituation(dataCount);

            for (int i = 0; i < dataCount; i++)
            {
                var situationInfo = new GameSituationInfo();
                // Ten fields per entry: two Int32 values and then eight bytes, three of which are
                // cast to enums without range checks.
                situationInfo.sequence      = reader.ReadInt32();
                situationInfo.playerID      = reader.ReadInt32();
                situationInfo.inning        = reader.ReadByte();
                situationInfo.inningType    = (InningType)reader.ReadByte();
                situationInfo.situation     = (GameSituationType)reader.ReadByte();
                situationInfo.enchant       = reader.ReadByte();
                situationInfo.position      = (PlayerPosition)reader.ReadByte();
                situationInfo.index         = reader.ReadByte();
                situationInfo.overall       = reader.ReadByte();
                situationInfo.extraValue    = reader.ReadByte();

                data.Happend( situationInfo );
                situationInfo = null;
            }   // end for

            data.Sort();
        }
        
        // 주자 정보
        static void OnRead_A_TURNVERSUS_MATCH_RUNNER(
            PacketRead           reader,
            out xRunnerData data)
        {
            // Player ID is read before unique ID, the same order the xRunnerData constructor takes
            // them.
            int playerID = reader.ReadInt32();
            int uniqueID = reader.ReadInt32();

            data = new xRunnerData(playerID, uniqueID);
        }

        #region N_TURNVERSUS_MATCH_PLAYER_CHANGE
        /// <summary>
        /// Sends substitutions for one team: a side byte (0 for away, 1 for home), a count byte,
        /// then out/in player ID pairs.
        /// </summary>
        public static Result OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(
            bool                        isAway,
            List<Match.ChangeData>      changeList)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize( (byte)(isAway ? 0 : 1) );
            // The count is written as a byte, which limits the list to 255 changes on the wire.
            pw.Serialize( (byte)changeList.Count );
            for (int i = 0; i < changeList.Count; i++)
            {
                pw.Serialize( changeList[i].outPlayerID);
                pw.Serialize( changeList[i].inPlayerID );
            }
            // A failed send logs the error and releases the lock so a later request can take it,
            // then returns Failed.
            if (!pw.SendPacketEx())
            {
                Debug.LogError(@"[INGAME] OnSend_R_SEASON_INGAME_PLAYER_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE);
                return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Applies a server-confirmed substitution to the running game while keeping the runners on
        /// base.
        /// </summary>
        public static Result OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(PacketRead reader, GameManager gameMgr, out FieldType teamType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE);
            WaitingUI.Active(false);

            // Set first so the out parameter holds Max whenever the result is not success.
            teamType = FieldType.Max;   // 초기화

            // boResult
            byte result = reader.ReadByte();
            if (result == (byte)PACKET_COMMON_RESULT.prSUCCESS)
            {
                // 러너의 키를 저장한다.
                int[] oldRunnerKeys = new int[3];      // 베이스 인덱스(1~3)
                // Slots 0 to 2 hold the player IDs on first, second and third base, taken from
                // ePP_RUNNER_1B plus the offset; empty bases stay 0, and all three stay 0 when no
                // runner is on.
                if (!gameMgr.playerMgr.IsEmptyRunner())
                {
                    Match.Player checkPlayer = null;
                    for(int i = 0; i < 3; i++)
                    {
                        checkPlayer = gameMgr.playerMgr.GetPlayer( (E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i) );
                        if (null != checkPlayer)
                            oldRunnerKeys[ i ] = checkPlayer.playerID;
                    }
                }
                
                // The team byte is cast straight to FieldType; the sender writes 0 for away and 1
                // for home.
                teamType = (FieldType) reader.ReadByte();
                byte changeListCount = reader.ReadByte();
                List<Match.ChangeData> changeList = new List<Match.ChangeData>(changeListCount);
                for (int i = 0; i < (int)changeListCount; i++)
                {
                    int outPlayerID     = reader.ReadInt32();
                    int inPlayerID      = reader.ReadInt32();
                    // Wire order is out then in, but the ChangeData constructor takes the in ID
                    // first.
                    changeList.Add( new Match.ChangeData(inPlayerID, outPlayerID) );
                }
                    
                // 기존 주자는 그대로 유지시킨다.
                gameMgr.ChangePlayer(teamType, changeList, oldRunnerKeys);
                // The state switch happens only after ChangePlayer has applied the list with the
                // saved runner keys.
                gameMgr.SetGameState(Match.StateType.ChangePlayer, true);
            }
            return new  Result(result);
        }
        #endregion
        
        #region N_TURNVERSUS_MATCH_HOLD_CONDITION
        /// <summary>
        /// Takes no lock and shows no waiting UI. It sends the side byte and that side's hold
        /// condition, read from the game recorder.
        /// </summary>
        public static Result OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION(bool isAway, GameManager gameMgr)
        {
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(
                PROTOCOL_TYPE.N_TURNVERSUS_MATCH_HOLD_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);
            FieldType team = (FieldType)(isAway ? 0 : 1);
            // The condition is cast to byte on the wire, so only 0 to 255 is carried.
            int condition = isAway ? gameMgr.gameRecorder.awayTeam.holdCondition : gameMgr.gameRecorder.homeTeam.holdCondition;

            pw.Serialize((byte)team);
            pw.Serialize((byte)condition);
            if (!pw.SendPacketEx())
            {
                Debug.LogError("[INGAME] OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION error!");
                return Result.Failed;
            }
            return Result.OK;
        }
        #endregion

        #region N_TURNVERSUS_MATCH_TURN_END
        /// <summary>
        /// Reports one finished turn: score, pitcher stamina, pitch count, batter index, four
        /// record lists and the situations. After a successful send, the keeper's situation log is
        /// written and the keeper is reset.
        /// </summary>
        public static Result OnSend_N_TURNVERSUS_MATCH_TURN_END(GameKeeper gKeeper)
        {
            // A null keeper logs, pauses the editor and returns an error Result without sending.
            if (gKeeper == null)
            {
                Debug.LogError(@"!!!--ERROR--!!!");
                Debug.Break();
                return new Result( 0, 1001 );
            }

            PacketWriter pw = netMgr.PacketEx(
                PROTOCOL_TYPE.N_TURNVERSUS_MATCH_TURN_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Score, stamina and batter index go as bytes, while pitchCount is written with its
            // own type.
            pw.Serialize((byte)gKeeper.playInningScore);        // 득점
            pw.Serialize((byte)gKeeper.pitcherStamina);         // 투수 스태미나
            pw.Serialize(gKeeper.pitchCount);                   // 투구수
            pw.Serialize((byte)gKeeper.batterIndex);            // 타격 인덱스
            // Record lists follow the away pitcher, away batter, home pitcher, home batter order
            // that the receive handlers read.
            OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.awayTeamData.pitcherRecords);
            OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.awayTeamData.batterRecords);
            OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.homeTeamData.pitcherRecords);
            OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.homeTeamData.batterRecords);
            OnPack_N_SEASON_INGAME_SITUATION(pw, gKeeper);     // 1번이라도 이닝 끝내면 send
            if (pw.SendPacketEx())
            {
                // Logging and Reset run only after a successful send, so a failed send leaves the
                // turn data in the keeper.
                gKeeper.LOG_GameSituations();       // 로그 기록
                
                gKeeper.Reset();
                return Result.OK;
            }
            Debug.LogError(@"[INGAME] OnSend_N_TURNVERSUS_MATCH_TURN_END error!");
            return Result.Failed;
        }

        /// <summary>
        /// Writes a byte count, then per record the player ID, a type byte and a value byte; the
        /// byte casts limit counts and values to 0 to 255.
        /// </summary>
        static void OnPack_N_TURNVERSUS_MATCH_RECORD(PacketWriter pw, List<xPlayerRecord> records)
        {
            pw.Serialize( (byte)records.Count );
            foreach (var record in records)
            {
                pw.Serialize( record.playerID );
                pw.Serialize( (byte)record.recordType );
                pw.Serialize( (byte)record.recordValue );
            }
        }

        /// <summary>
        /// Writes a byte count taken from situationCount, then nine fields per situation: the
        /// player ID first and the rest as bytes.
        /// </summary>
        static void OnPack_N_TURNVERSUS_MATCH_SITUATION(PacketWriter pw, GameKeeper gKeeper)
        {
            byte situationCount = (byte)gKeeper.situationCount;

            pw.Serialize(situationCount);
            for (int i = 0; i < situationCount; i++)
            {
                var situationInfo = gKeeper.GetSituation(i);
                if (null == situationInfo)
                {
                    Debug.LogError(@"!!!--ERROR--!!!");
                    Debug.Break();
                }
                pw.Serialize( situationInfo.playerID );
                pw.Serialize( (byte)situationInfo.inning );
                pw.Serialize( (byte)situationInfo.inningType );
                pw.Serialize( (byte)situationInfo.situation );
                pw.Serialize( (byte)situationInfo.enchant );            // Byte타입 - Enchant순
                pw.Serialize( (byte)situationInfo.position );
                pw.Serialize( (byte)situationInfo.index );
                pw.Serialize( (byte)situationInfo.overall );
                pw.Serialize( (byte)situationInfo.extraValue );
            }
        }
        #endregion

        #region N_TURNVERSUS_MATCH_INNING_END
        /// <summary>
        /// Asks the server to close the inning. The match number sent comes from gameKeeper.gameNo
        /// and is followed by a 1/0 game-end flag and the win, loss and save pitcher IDs.
        /// </summary>
        public static Result OnSend_R_TURNVERSUS_MATCH_INNING_END(uint matchID, GameManager gameMgr)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END))
                return Result.Locked;
            WaitingUI.Active(true);
            
            PacketWriter pw = netMgr.PacketEx(
                PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END, PACKET_ENCRYPT_TYPE.pET_NONE);

            MatchInfo matchInfo = turnVsMgr.GetMatchInfo(matchID);
            pw.Serialize( (uint)gameMgr.gameKeeper.gameNo );
            pw.Serialize((byte)(gameMgr.gameInfo.IsGameEnd() ? 1 : 0));
            pw.Serialize( gameMgr.gameKeeper.winPitcherID );
            pw.Serialize( gameMgr.gameKeeper.losePitcherID );
            pw.Serialize( gameMgr.gameKeeper.savePitcherID );
            return pw.SendPacketEx() ? Result.OK : Result.Failed;
        }
        
        /// <summary>
        /// Applies the inning reward: updates the point balance, grade point and weekly record, and
        /// fills the caller's MatchReward.
        /// </summary>
        public static Result OnRecv_A_TURNVERSUS_MATCH_INNING_END(PacketRead reader, ref MatchReward matchReward)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END);
            WaitingUI.Active(false);

            // UnPauseInningChange runs before the result byte is checked, so the inning change
            // resumes even on failure.
            GameKeeper.UnPauseInningChange();
            byte result = reader.ReadByte();
            if (result == (byte)PACKET_COMMON_RESULT.prSUCCESS)
            {
                // Every field below is read whether or not the game ended; isGameEnd only sets the
                // reward's isMatchEnd flag.
                int isGameEnd = reader.ReadByte();      // 0:진행중, 1:매치 종료
                {
                    int addActivePoint = reader.ReadInt32();            // 추가한 활동 포인트
                    int bat_count = reader.ReadInt32();                 // 타순
                    int bat_strike = reader.ReadInt32();                // 삼진
                    int bat_goOut = reader.ReadInt32();                 // 땅볼
                    int bat_fryOut = reader.ReadInt32();                // 뜬공
                    int bat_hit = reader.ReadInt32();                   // 안타
                    int bat_base = reader.ReadInt32();                  // 출루
                    int bat_run = reader.ReadInt32();                   // 득점
                    int bat_score = reader.ReadInt32();                 // 타점
                    int bat_homerun = reader.ReadInt32();               // 홈런
                    int rewardValue = reader.ReadInt32();
                    int skin = reader.ReadInt32();                      // A 등급 달성 시 보상 SkinIndex

                    long uPoint = reader.ReadInt64();                   // 보유 포인트(연습 재화)
                    int eventRatio = reader.ReadInt32();                // 이벤트 보상 비율

                    userBase.InitPrevExchange();
                    userBase.Point_Change(uPoint);

                    // gradePoint accumulates, while curInningPoint holds only this inning's value.
                    // For example, gradePoint 120 and addActivePoint 15 give gradePoint 135,
                    // curInningPoint 15 and sumActivePoint 135.
                    turnVsMgr.gradePoint += addActivePoint;
                    turnVsMgr.curInningPoint = addActivePoint;

                    // The eight batting counts are added to weekly slots 0 to 7, in the same order
                    // the user-info answer fills them.
                    turnVsMgr.weeklyInfo.weeklyRecord[0] += bat_count;     // 타순
                    turnVsMgr.weeklyInfo.weeklyRecord[1] += bat_strike;    // 삼진
                    turnVsMgr.weeklyInfo.weeklyRecord[2] += bat_goOut;     // 땅볼
                    turnVsMgr.weeklyInfo.weeklyRecord[3] += bat_fryOut;    // 뜬공
                    turnVsMgr.weeklyInfo.weeklyRecord[4] += bat_hit;       // 안타
                    turnVsMgr.weeklyInfo.weeklyRecord[5] += bat_base;      // 출루
                    turnVsMgr.weeklyInfo.weeklyRecord[6] += bat_run;       // 득점
                    turnVsMgr.weeklyInfo.weeklyRecord[7] += bat_score;     // 타점

                    // A new MatchReward replaces the caller's object, and its matchIDx is set to 0
                    // because the packet carries no match index.
                    matchReward = new MatchReward();
                    matchReward.matchIDx    = 0;
                    matchReward.isMatchEnd  = 0 < isGameEnd ? true : false ;
                    matchReward.addActivePoint  = addActivePoint;
                    matchReward.sumActivePoint  = turnVsMgr.gradePoint;
                    matchReward.eventRatio      = eventRatio;

                    // Homerun count, reward value and skin index are passed to SetReward together.
                    matchReward.SetReward(bat_homerun, rewardValue, skin);
                }
            }
            return  new Result(result);
        }
        #endregion
        
        #region N_TURNVERSUS_MATCH_PUSH
        /// <summary>
        /// Sends the match index and the next-inning state; inningState is cast to byte without
        /// checks.
        /// </summary>
        public static Result OnSend_R_TURNVERSUS_MATCH_PUSH(uint matchIDx, int inningState)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH))
                return Result.Locked;
            WaitingUI.Active(true);
            
            PacketWriter pw = netMgr.PacketEx(
                PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize(matchIDx);                         // 매치 인덱스
            pw.Serialize((byte)inningState);                // 다음 이닝 상태 (1: 다음 이닝 있음, 0: 없음)
            return pw.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_TURNVERSUS_MATCH_PUSH(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH);
            WaitingUI.Active(false);

            // boResult
            byte result = reader.ReadByte();
            // A success result carries no payload here, so only the lock release and the result
            // code matter.
            if (result == (byte)PACKET_COMMON_RESULT.prSUCCESS)
            {    
            }
            return new Result(result);
        }
        #endregion
    } // end GProtocol
}
// end namespace Net
