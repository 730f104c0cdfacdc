/*
 * Exchanges a networked baseball match's state with the server, in both directions. Incoming
 * packets reach OnRecvMessageAx, which picks a Recv_ handler by packet type. Each handler reads
 * its fields in a fixed order and writes them into the shared GameInfo, the two teams, the player
 * manager and the defense AI, and often ends by switching the game state. Each OnSend_ method
 * opens a packet with netMgr.PacketEx, writes fields in the order the matching receiver reads
 * them, and sends it with SendPacketAx. Most play senders are gated by isAttackControl or
 * isDefenseControl, so only the client that drives that side of a network game reports it. No
 * state is cached here; every collaborator is looked up through Match.Instance.gameMgr on each
 * access.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Match
{
    /// <summary>
    /// Holds no fields of its own. Every collaborator is fetched through a property when it is
    /// used, so a method always acts on whatever game manager Match.Instance holds at that moment.
    /// </summary>
    public class MatchProtocol
    {

        /// <summary>
        /// Nothing needs setting up here, because all lookups are deferred to the properties below.
        /// </summary>
        public MatchProtocol()
        {}

        /// <summary>
        /// Comes from the generic singleton rather than from the match, so it is reachable even
        /// where the match properties are not.
        /// </summary>
        public NetworkManager netMgr
        {
            get { return Singleton<NetworkManager>.Inst; }
        }

        /// <summary>
        /// Every other match property below chains through this one, so all of them depend on
        /// Match.Instance and its gameMgr being set when they are read.
        /// </summary>
        protected GameManager gameMgr
        {
            get { return Match.Instance.gameMgr; }
        }

        protected GameInterface gameInterface
        {
            get { return gameMgr.gameInterface; }
        }

        protected PlayerManager playerMgr
        {
            get { return gameMgr.playerMgr; }
        }

        protected GameInfo gameInfo
        {
            get { return gameMgr.gameInfo; }
        }

        /// <summary>
        /// Resolved at each call, so any code that runs after gameMgr.ChangeInning in the same
        /// method sees the side the game manager now reports as defending.
        /// </summary>
        protected Team defenseTeam
        {
            get { return gameMgr.defenseTeam; }
        }

        /// <summary>
        /// Also resolved at each call. After an inning switch this can name a different team than
        /// it did earlier in the same method.
        /// </summary>
        protected Team attackTeam
        {
            get { return gameMgr.attackTeam; }
        }

        /// <summary>
        /// True only in a network game whose attacking team is controlled here or run by AI. A
        /// local game always yields false. A network game whose attacking team has neither flag set
        /// also yields false. The attack-side senders check this, so only that client reports
        /// attack events.
        /// </summary>
        private bool isAttackControl
        {
            get
            {
                if (!gameMgr.isNetworkGame)
                {
                    return false;
                }
                // The team passes if either flag is set. False is returned only when isControl and
                // isAI are both false.
                if (!gameMgr.attackTeam.isControl && !gameMgr.attackTeam.isAI)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Mirror of isAttackControl for the defending team. It gates the pitch, fielding and tag
        /// senders.
        /// </summary>
        private bool isDefenseControl
        {
            get
            {
                if (!gameMgr.isNetworkGame)
                {
                    return false;
                }
                if (!gameMgr.defenseTeam.isControl && !gameMgr.defenseTeam.isAI)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns true when the packet type belongs to this class and its handler has consumed the
        /// fields. It returns false for any other type, so the caller can route that packet
        /// elsewhere.
        /// </summary>
        public bool OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
        {
            switch (pType)
            {
                case PROTOCOL_TYPE_AX.E_MATCH_STATUS:
                    Recv_E_MATCH_STATUS(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_PLAYER_STATUS:
                    Recv_E_PLAYER_STATUS(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_INFO:
                    Recv_E_MATCH_INFO(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION:
                    Recv_E_MATCH_BATTER_ADMISSION(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO:
                    Recv_E_MATCH_RUNNER_INFO(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT:
                    Recv_E_MATCH_BALL_COUNT(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW:
                    Recv_E_MATCH_PREPARE2THROW(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE:
                    Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_THROW:
                    Recv_E_MATCH_THROW(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_THROWEND:
                    Recv_E_MATCH_THROWEND(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_BUNT:
                    Recv_E_MATCH_BUNT(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_SWING:
                    Recv_E_MATCH_SWING(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_HIT:
                    Recv_E_MATCH_HIT(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH:
                    Recv_E_MATCH_ATTACKER_BASE_REACH(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE:
                    Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE:
                    Recv_E_MATCH_DEFENDER_RUN_TO_BASE(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW:
                    Recv_E_MATCH_DEFENDER_THROW(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH:
                    Recv_E_MATCH_DEFENDER_BASE_REACH(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG:
                    Recv_E_MATCH_DEFENDER_BASE_TAG(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_LEAD:
                    Recv_E_MATCH_LEAD(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM:
                    Recv_E_MATCH_SWITCH_DEFFORM(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_PAUSE:
                    Recv_E_MATCH_PAUSE(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE:
                    Recv_E_MATCH_INNING_CHANGE(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE:
                    Recv_E_MATCH_PLAYER_CHANGE(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE:
                    Recv_E_MATCH_GAME_SCORE(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_EMOTICON:
                    Recv_E_MATCH_EMOTICON(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_SITUATION:
                    Recv_E_MATCH_SITUATION(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST:
                    Recv_E_MATCH_TEAM_ADJUST(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_MATCH_TAG:
                    Recv_E_MATCH_TAG(reader);
                    break;
                case PROTOCOL_TYPE_AX.E_BM_USER_OUT:
                    Recv_E_BM_USER_OUT(reader); break;
                // An unknown type returns false without reading anything from reader.
                default: return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the status locally before sending, so code on this client sees the new status
        /// without waiting for the server's echo. This sender has no control gate: any client may
        /// call it.
        /// </summary>
        public void OnSend_N_MATCH_STATUS(MatchStatus status)
        {
            gameInfo.matchStatus = status;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS);
            writer.Serialize((byte)status);
            writer.SendPacketAx();
        }

        /// <summary>
        /// Applies a match status pushed by the server and moves the game into the state that
        /// belongs to that status.
        /// </summary>
        private void Recv_E_MATCH_STATUS(PacketRead reader)
        {
            // The byte is read before the check below, so it is taken from the stream whether or
            // not it is applied.
            MatchStatus newState = (MatchStatus)reader.ReadByte();
            // The check is against the status already held, not the new one. Once the local status
            // is Max, every later status packet is dropped.
            if (gameInfo.matchStatus == MatchStatus.Max)
            {
                return;
            }

            // Stored before the switch, so any state entered below already sees the new status.
            gameInfo.matchStatus = newState;

            switch (gameInfo.matchStatus)
            {
                // On Start the client answers with Start through OnSend_N_MATCH_STATUS, which
                // stores the same value again. Statuses not listed here, such as Ready, are only
                // stored and cause no state change.
                case MatchStatus.Start:
                    {
                        OnSend_N_MATCH_STATUS(MatchStatus.Start);
                    }
                    break;
                // Intro, PlayerStatusView, TurnEnd and End each map to one game state: MatchInfo,
                // PlayerStatusView, TurnEnd and GameEnd.
                case MatchStatus.Intro:
                    {
                        gameMgr.SetGameState(StateType.MatchInfo);
                    }
                    break;
                case MatchStatus.PlayerStatusView:
                    {
                        gameMgr.SetGameState(StateType.PlayerStatusView);
                    }
                    break;
                case MatchStatus.TurnEnd:
                    {
                        gameMgr.SetGameState(StateType.TurnEnd);
                    }
                    break;
                case MatchStatus.End:
                    {
                        gameMgr.SetGameState(StateType.GameEnd);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reports this client's player status as one byte. There is no control gate.
        /// </summary>
        public void OnSend_N_PLAYER_STATUS(MatchPlayerStatus status)
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_PLAYER_STATUS);
            writer.Serialize((byte)status);
            writer.SendPacketAx();
        }

        /// <summary>
        /// Packet order is home id, home status, away id, away status. From the two statuses this
        /// decides which team is player-controlled or AI, and whether this client is the main
        /// client that drives match synchronisation.
        /// </summary>
        private void Recv_E_PLAYER_STATUS(PacketRead reader)
        {
            int homePlayerID = reader.ReadInt32();
            MatchPlayerStatus homeStatus = (MatchPlayerStatus)reader.ReadByte();
            int awayPlayerID = reader.ReadInt32();
            MatchPlayerStatus awayStatus = (MatchPlayerStatus)reader.ReadByte();

            // Both statuses are stored on the teams before any branching. Later handlers, such as
            // the NORMAL branch of Recv_E_MATCH_PLAYER_CHANGE, compare against them.
            gameMgr.homeTeam.matchPlayerState = homeStatus;
            gameMgr.awayTeam.matchPlayerState = awayStatus;

            // In the NetworkAI module both teams are always AI. The branches below only decide
            // mainClient and the waiting state.
            if (gameMgr.curModuleType == PlayModuleType.NetworkAI)
            {
                gameMgr.homeTeam.controlType = ControlType.AI;
                gameMgr.awayTeam.controlType = ControlType.AI;

                // This is an else-if chain. If home is in one of these early states but home is
                // not this client's team, nothing is changed and the later branches are not
                // reached.
                if (homeStatus == MatchPlayerStatus.Init || homeStatus == MatchPlayerStatus.Ready || homeStatus == MatchPlayerStatus.Loading)  // 0, 1, 2
                {
                    if (gameMgr.homeTeam.isMyTeam)
                    {
                        gameInfo.mainClient = false;
                    }
                }
                else if (awayStatus == MatchPlayerStatus.Init || awayStatus == MatchPlayerStatus.Ready || awayStatus == MatchPlayerStatus.Loading)
                {
                    if (gameMgr.awayTeam.isMyTeam)
                    {
                        gameInfo.mainClient = false;
                    }
                }
                else if ((homeStatus == MatchPlayerStatus.Init && awayStatus == MatchPlayerStatus.Wait)
                    || (awayStatus == MatchPlayerStatus.Init && homeStatus == MatchPlayerStatus.Wait))
                {
                    OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
                }
                else
                {
                    // Here neither side is in Init, Ready or Loading. The main client is the owner
                    // of whichever team is playing or viewing, and home is checked first. For
                    // example, home Wait and away Play gives mainClient = awayTeam.isMyTeam.
                    if (homeStatus == MatchPlayerStatus.Play || homeStatus == MatchPlayerStatus.View)
                    {
                        gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;
                    }
                    else
                    {
                        gameInfo.mainClient = gameMgr.awayTeam.isMyTeam;
                    }

                    // The main client starts synchronisation. The other client waits, unless it is
                    // still in StartWait, which is left alone.
                    if (gameInfo.mainClient)
                    {
                        gameMgr.OnSynchMatchState();
                    }
                    else
                    {
                        if (gameMgr.GetGameState() != StateType.StartWait)
                            gameMgr.SetGameState(StateType.Wait);
                    }
                }
            }
            else
            {
                // Outside NetworkAI, a team is player-controlled only while its status is Play.
                // Any other status makes it AI and clears mainClient. The blocks below may set
                // mainClient to true again, so these resets must come first.
                if (homeStatus == MatchPlayerStatus.Play)
                {
                    gameMgr.homeTeam.controlType = ControlType.Player;
                }
                else
                {
                    gameInfo.mainClient = false;
                    gameMgr.homeTeam.controlType = ControlType.AI;
                }

                if (awayStatus == MatchPlayerStatus.Play)
                {
                    gameMgr.awayTeam.controlType = ControlType.Player;
                }
                else
                {
                    gameInfo.mainClient = false;
                    gameMgr.awayTeam.controlType = ControlType.AI;
                }

                // Home has only just connected. If the away team is controlled here, or away is
                // viewing, this client takes the main role and synchronises. Otherwise, once away
                // is past Init and Ready, this client reports Play.
                if (homeStatus == MatchPlayerStatus.Init)
                {
                    if (gameMgr.awayTeam.isControl || awayStatus == MatchPlayerStatus.View)
                    {
                        gameInfo.mainClient = true;
                        gameMgr.OnSynchMatchState();
                    }
                    else if (awayStatus != MatchPlayerStatus.Init && awayStatus != MatchPlayerStatus.Ready)
                    {
                        OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
                    }
                }
                else if (homeStatus == MatchPlayerStatus.View)
                {
                    // Home is viewing, so the client that controls the away team becomes main and
                    // synchronises.
                    if (gameMgr.awayTeam.isControl)
                    {
                        gameInfo.mainClient = true;
                        gameMgr.OnSynchMatchState();
                    }
                }
                else if (homeStatus == MatchPlayerStatus.Wait)
                {
                    // Home is waiting. The away team's owner becomes main. If home is this
                    // client's team and no game state has started yet, it enters Wait.
                    if (gameMgr.awayTeam.isMyTeam)
                    {
                        gameInfo.mainClient = true;
                    }

                    if (gameMgr.homeTeam.isMyTeam && gameMgr.GetGameState() == StateType.None)
                    {
                        gameMgr.SetGameState(StateType.Wait);
                    }
                }
                else if (homeStatus != MatchPlayerStatus.Play)
                {
                    // Any other home status that is not Play also hands the main role to the away
                    // team's owner.
                    if (gameMgr.awayTeam.isMyTeam)
                    {
                        gameInfo.mainClient = true;
                    }
                }

                // The same rules as the home block, applied to the away status with the roles
                // swapped. Because it runs second, its mainClient assignments override the home
                // block's.
                if (awayStatus == MatchPlayerStatus.Init)
                {
                    if (gameMgr.homeTeam.isControl || homeStatus == MatchPlayerStatus.View)
                    {
                        gameInfo.mainClient = true;
                        gameMgr.OnSynchMatchState();
                    }
                    else if (homeStatus != MatchPlayerStatus.Init && homeStatus != MatchPlayerStatus.Ready)
                    {
                        OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
                    }
                }
                else if (awayStatus == MatchPlayerStatus.View)
                {
                    if (gameMgr.homeTeam.isControl)
                    {
                        gameInfo.mainClient = true;
                        gameMgr.OnSynchMatchState();
                    }
                }
                else if (awayStatus == MatchPlayerStatus.Wait)
                {
                    if (gameMgr.homeTeam.isMyTeam)
                    {
                        gameInfo.mainClient = true;
                    }

                    if (gameMgr.awayTeam.isMyTeam && gameMgr.GetGameState() == StateType.None)
                    {
                        gameMgr.SetGameState(StateType.Wait);
                    }
                }
                else if (awayStatus != MatchPlayerStatus.Play)
                {
                    if (gameMgr.homeTeam.isMyTeam)
                    {
                        gameInfo.mainClient = true;
                    }
                }

                // When both sides are only viewing, this check runs last and decides outright: the
                // home team's owner is main, and synchronisation starts.
                if (homeStatus == MatchPlayerStatus.View && awayStatus == MatchPlayerStatus.View)
                {
                    gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;
                    gameMgr.OnSynchMatchState();
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole match from a server snapshot. The fields are read strictly in wire
        /// order: rematch flag, status, pitch counts, batting orders, inning, count, per-inning
        /// scores, player records, substitutions, pitcher figures and pause counts. Player objects
        /// are created only at the end, once all team data is in place.
        /// </summary>
        private void Recv_E_MATCH_INFO(PacketRead reader)
        {
            byte rematchFlag = reader.ReadByte();
            // A rematch flag of 1 switches to the NetworkAI module and reports View. Any other
            // value reports Play. This reply goes out before the rest of the snapshot is read.
            if (rematchFlag == 1)
            {
                gameMgr.ChangeModule(PlayModuleType.NetworkAI, true);

                OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
            }
            else
            {
                OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
            }

            gameInfo.matchStatus = (MatchStatus)reader.ReadByte();
            // Only a Ready status sends Ready back and puts the client into StartWait. Other
            // statuses are just stored.
            if (gameInfo.matchStatus == MatchStatus.Ready)
            {
                OnSend_N_MATCH_STATUS(MatchStatus.Ready);

                gameMgr.SetGameState(StateType.StartWait);
            }

            int homePitcherPitchCount = reader.ReadInt32();
            int awayPitcherPitchCount = reader.ReadInt32();

            // On the wire the home value comes before the away value, both for pitch counts and
            // for batting orders. They are applied away first, then home.
            byte homeBattingOrder = reader.ReadByte();
            byte awayBattingOrder = reader.ReadByte();
            gameMgr.awayTeam.pitcher.playerBase.pitchCount = awayPitcherPitchCount;
            gameMgr.awayTeam.SetBattingOrder(awayBattingOrder);
            gameMgr.homeTeam.pitcher.playerBase.pitchCount = homePitcherPitchCount;
            gameMgr.homeTeam.SetBattingOrder(homeBattingOrder);

            InningType inningType = (InningType)reader.ReadByte();
            byte inning = reader.ReadByte();
            // The inning number and half are stored before gameMgr.ChangeInning runs, so the
            // switch sees them.
            gameInfo.SetInning(inning);
            gameInfo.SetInningType(inningType);
            gameMgr.ChangeInning(inningType, false);

            byte readyOut = reader.ReadByte();
            byte readyStrike = reader.ReadByte();
            byte readyBall = reader.ReadByte();
            gameInfo.SetOutCount(readyOut);
            gameInfo.SetStrikeCount(readyStrike);
            gameInfo.SetBallCount(readyBall);

            // The totals are zeroed and then rebuilt by summing the per-inning entries. Top
            // entries go to away and Bottom entries to home. For example, entries (1,Top,2),
            // (1,Bottom,1) and (2,Top,3) give away 5 and home 1. An entry with any other half
            // value is read but ignored.
            gameInfo.gameScore.awayScore = 0;
            gameInfo.gameScore.homeScore = 0;

            // The entry count is an Int16. Each entry is an inning byte, a half byte and an Int16
            // score.
            short inningScoreCount = reader.ReadInt16();
            for (int i = 0; i < inningScoreCount; i++)
            {
                int scoreInning = reader.ReadByte();
                int scoreInningType = reader.ReadByte();
                int score = reader.ReadInt16();

                switch ((InningType)scoreInningType)
                {
                    case InningType.Top:
                        gameInfo.gameScore.awayInningScore.SetScore(scoreInning, score);
                        gameInfo.gameScore.awayScore += score;
                        break;
                    case InningType.Bottom:
                        gameInfo.gameScore.homeInningScore.SetScore(scoreInning, score);
                        gameInfo.gameScore.homeScore += score;
                        break;
                }
            }

            Player player = null;
            int playerId = 0;
            byte recordType = 0;
            byte recordValue = 0;

            // Four record blocks follow in this order: home pitchers, home batters, away pitchers,
            // away batters. Each block is a count byte, then entries of an id (Int32), a record
            // type byte and a value byte. An entry whose player is not found, or has no recorder,
            // is still read, so the stream stays aligned.
            byte homePitcherCount = reader.ReadByte();
            for (int i = 0; i < homePitcherCount; i++)
            {
                playerId = reader.ReadInt32();
                recordType = reader.ReadByte();
                recordValue = reader.ReadByte();
                player = gameMgr.homeTeam.FindPitcher(playerId);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetRecord((PitcherRecord.Type)recordType, recordValue);
                }
            }

            byte homeBatterCount = reader.ReadByte();
            for (int i = 0; i < homeBatterCount; i++)
            {
                playerId = reader.ReadInt32();
                recordType = reader.ReadByte();
                recordValue = reader.ReadByte();
                player = gameMgr.homeTeam.FindBatter(playerId);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetRecord((BatterRecord.Type)recordType, recordValue);
                }
            }

            byte awayPitcherCount = reader.ReadByte();
            for (int i = 0; i < awayPitcherCount; i++)
            {
                playerId = reader.ReadInt32();
                recordType = reader.ReadByte();
                recordValue = reader.ReadByte();
                player = gameMgr.awayTeam.FindPitcher(playerId);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetRecord((PitcherRecord.Type)recordType, recordValue);
                }
            }

            byte awayBatterCount = reader.ReadByte();
            for (int i = 0; i < awayBatterCount; i++)
            {
                playerId = reader.ReadInt32();
                recordType = reader.ReadByte();
                recordValue = reader.ReadByte();
                player = gameMgr.awayTeam.FindBatter(playerId);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetRecord((BatterRecord.Type)recordType, recordValue);
                }
            }

            // Substitutions for away come first, then home. Each entry is three Int32 values:
            // inning, outgoing id and incoming id. They are applied to the team through
            // ChangePlayer.
            byte awayChangeCount = reader.ReadByte();
            for (int i = 0; i < awayChangeCount; i++)
            {
                int inningNum = reader.ReadInt32();
                int outPlayerID = reader.ReadInt32();
                int inPlayerID = reader.ReadInt32();

                gameMgr.awayTeam.ChangePlayer(outPlayerID, inPlayerID);
            }

            byte homeChangeCount = reader.ReadByte();
            for (int i = 0; i < homeChangeCount; i++)
            {
                int inningNum = reader.ReadInt32();
                int outPlayerID = reader.ReadInt32();
                int inPlayerID = reader.ReadInt32();

                gameMgr.homeTeam.ChangePlayer(outPlayerID, inPlayerID);
            }

            int homePitcherInningPitch = reader.ReadInt32();
            int awayPitcherInningPitch = reader.ReadInt32();
            int homePitcherFirstInningPitch = reader.ReadInt32();
            int awayPitcherFirstInningPitch = reader.ReadInt32();

            int homePitcherRuns = reader.ReadInt32();
            int awayPitcherRuns = reader.ReadInt32();


            // These three pitcher figures are handed to the game recorder together.
            int pitcherPCount = reader.ReadInt32();
            int pitcherPCount2 = reader.ReadInt32();
            int pitcherPCount3 = reader.ReadInt32();

            gameMgr.gameRecorder.ApplyPitchers(pitcherPCount, pitcherPCount2, pitcherPCount3);

            // The server's pause counts replace the local ones outright. Recv_E_MATCH_PAUSE, by
            // contrast, only lets them go down.
            int homePauseCount = reader.ReadInt32();
            int awayPauseCount = reader.ReadInt32();

            gameMgr.homeTeam.pauseCount = homePauseCount;
            gameMgr.awayTeam.pauseCount = awayPauseCount;


            // Pitcher, batter and defenders are created after the records and substitutions are
            // applied, so creation runs on the updated lineup. The defense AI is then bound to the
            // new defenders.
            playerMgr.CreatePitcher();
            playerMgr.CreateBatter();
            playerMgr.CreateDefender();
            gameMgr.defenseAIMgr.SetDefensePlayer();
        }

        /// <summary>
        /// Starts a new at-bat. It reads the batting order, the batter's at-bats, single, double
        /// and triple hits and home runs (UInt16 each), three Int32 runner figures for SynchRunner,
        /// then the inning and half. If needed it catches up to the server's half-inning, then sets
        /// the batter and its records before entering BatterAdmission.
        /// </summary>
        private void Recv_E_MATCH_BATTER_ADMISSION(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);

            byte battingOrder = reader.ReadByte();
            int atbats = reader.ReadUInt16();
            int hit1 = reader.ReadUInt16();
            int hit2 = reader.ReadUInt16();
            int hit3 = reader.ReadUInt16();
            int homerun = reader.ReadUInt16();
            int rbi = reader.ReadInt32();
            int hr = reader.ReadInt32();
            int runs = reader.ReadInt32();
            byte inning = reader.ReadByte();

            InningType inningType = (InningType)reader.ReadByte();

            // A client still showing the inning change closes it first, before any catch-up below.
            if (gameMgr.GetGameState() == StateType.ChangeInning)
            {
                gameMgr.SetGameState(StateType.ChangeInningEnd);
            }

            // When the server is in a different half than this client, the client advances the
            // inning, switches sides, clears both teams' players and recreates the pitcher and
            // defenders. The batter is not recreated here, because the lines below replace it.
            if (inningType != gameInfo.inningType)
            {
                gameInfo.ChangeInning();
                gameMgr.ChangeInning(inningType, false);
                attackTeam.ClearPlayer();
                defenseTeam.ClearPlayer();

                playerMgr.CreatePitcher();
                playerMgr.CreateDefender();
                gameMgr.defenseAIMgr.SetDefensePlayer();
            }

            // Assigned directly after any switch, so the server's inning number wins over whatever
            // gameInfo.ChangeInning produced.
            gameInfo.inning = inning;

            // The batting order has to be set before curBatter is read below, because the records
            // are written to whichever batter it now selects.
            attackTeam.SetBattingOrder(battingOrder);

            gameMgr.playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_BATTER);

            gameMgr.SynchRunner(rbi, hr, runs);

            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Bat, atbats);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit1, hit1);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit2, hit2);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit3, hit3);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Homerun, homerun);

            // Drives the commentary's home-run flag from the batter's total. For example, homerun
            // 0 gives false and 1 gives true.
            gameMgr.commentaryMgr.m_bHomerun = homerun > 0;
            // The state is switched last, after the batter and runners are fully set.
            gameMgr.SetGameState(StateType.BatterAdmission);
        }

        /// <summary>
        /// Updates runners between plays. It makes the same half-inning catch-up as
        /// Recv_E_MATCH_BATTER_ADMISSION but leaves the batter and the game state unchanged. Wire
        /// order: three Int32 runner figures, then the inning byte and the half byte.
        /// </summary>
        private void Recv_E_MATCH_RUNNER_INFO(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);
            int rbi = reader.ReadInt32();
            int hr = reader.ReadInt32();
            int runs = reader.ReadInt32();

            byte inning = reader.ReadByte();

            InningType inningType = (InningType)reader.ReadByte();

            if (inningType != gameInfo.inningType)
            {
                gameInfo.ChangeInning();
                gameMgr.ChangeInning(inningType, false);
                attackTeam.ClearPlayer();
                defenseTeam.ClearPlayer();

                playerMgr.CreatePitcher();
                playerMgr.CreateDefender();
                gameMgr.defenseAIMgr.SetDefensePlayer();
            }

            gameInfo.inning = inning;

            gameMgr.SynchRunner(rbi, hr, runs);
        }

        /// <summary>
        /// Applies the server's count and the current defensive pitcher's figures. Wire order: out,
        /// strike and ball bytes; stamina byte; UInt16 pitch count; then six pitcher record bytes.
        /// </summary>
        private void Recv_E_MATCH_BALL_COUNT(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT);
            gameInfo.SetOutCount(reader.ReadByte());
            gameInfo.SetStrikeCount(reader.ReadByte());
            gameInfo.SetBallCount(reader.ReadByte());

            defenseTeam.pitcher.playerBase.staminaValue = reader.ReadByte();
            defenseTeam.pitcher.playerBase.pitchCount = reader.ReadUInt16();
            // Runs after the stamina and pitch count are written, so the refreshed status reflects
            // the new values.
            defenseTeam.pitcher.playerStatus.RefreshStatus();

            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.Outs, reader.ReadByte());
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PRuns, reader.ReadByte());
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PHit, reader.ReadByte());
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PHomerun, reader.ReadByte());
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.Balls, reader.ReadByte());
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.BallD, reader.ReadByte());
        }

        /// <summary>
        /// Opens the pitch-and-steal phase. This packet carries no fields.
        /// </summary>
        private void Recv_E_MATCH_PREPARE2THROW(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW);

            gameMgr.SetGameState(StateType.PitchAndSteal);
        }

        /// <summary>
        /// Only the client that controls the defense sends this. It carries the stamina flag and
        /// the strike and ball counts as bytes; outs are not included.
        /// </summary>
        public void OnSend_N_MATCH_BALL_COUNT(bool decreaseStamina)
        {
            if (!isDefenseControl)
            {
                return;
            }
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT);

            writer.Serialize(decreaseStamina);

            writer.Serialize((byte)gameInfo.strikeCount);
            writer.Serialize((byte)gameInfo.ballCount);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Reports the attack side's steal plan for the coming pitch. It sends the three delay
        /// times, then the three steal flags. Recv_E_MATCH_THROW reads the same six values back
        /// after the pitch data.
        /// </summary>
        public void OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE()
        {
            // update steal.

            gameMgr.CheckStealToggle();

            if (!isAttackControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE);
            writer.Serialize(gameInfo.stealInfo.stealDelayTime1Bto2B);
            writer.Serialize(gameInfo.stealInfo.stealDelayTime2Bto3B);
            writer.Serialize(gameInfo.stealInfo.stealDelayTime3BtoHome);
            writer.Serialize(gameInfo.stealInfo.steal1Bto2B);
            writer.Serialize(gameInfo.stealInfo.steal2Bto3B);
            writer.Serialize(gameInfo.stealInfo.steal3BtoHome);
            writer.SendPacketAx();
        }

        /// <summary>
        /// The defense client reports the chosen pitch. The same fields come back in E_MATCH_THROW
        /// in the same order, with the steal fields inserted after the pitch position.
        /// </summary>
        public void OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE()
        {
            if (!isDefenseControl)
            {
                return;
            }
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE);
            writer.Serialize(gameInfo.pitchID);
            writer.Serialize(gameInfo.ballSpeed);
            writer.Serialize(gameInfo.ballMovement);
            writer.Serialize(gameInfo.releaseRate);
            writer.Serialize(gameInfo.throwForce);

            writer.Serialize(gameInfo.pitchPos.x);
            writer.Serialize(gameInfo.pitchPos.y);

            writer.Serialize((byte)gameInfo.pitchRelease);
            writer.Serialize((byte)gameInfo.holdBase);

            // The last field is true only when the current hit result is already Balls.
            writer.Serialize(gameInfo.hitResult == HitResult.Balls);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Called on every client. The attack-side reply is sent only where isAttackControl holds,
        /// and then each client enters ThrowWait.
        /// </summary>
        public void Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(PacketRead reader)
        {
            Debug.Log("Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE");
            OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();

            gameMgr.SetGameState(StateType.ThrowWait);
        }

        /// <summary>
        /// Applies the combined pitch and steal data and starts either a hold or the pitch itself.
        /// </summary>
        private void Recv_E_MATCH_THROW(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_THROW);

            gameInfo.pitchID = reader.ReadInt32();
            gameInfo.ballSpeed = reader.ReadFloat();
            gameInfo.ballMovement = reader.ReadFloat();
            gameInfo.releaseRate = reader.ReadFloat();
            gameInfo.throwForce = reader.ReadFloat();

            float x = reader.ReadFloat();
            float y = reader.ReadFloat();
            gameInfo.pitchPos = new Vector2(x, y);
            // The pitch indicator is placed exactly at the received pitch position.
            gameInfo.pitchIndicatorPos = gameInfo.pitchPos;

            gameInfo.stealInfo.stealDelayTime1Bto2B = reader.ReadFloat();
            gameInfo.stealInfo.stealDelayTime2Bto3B = reader.ReadFloat();
            gameInfo.stealInfo.stealDelayTime3BtoHome = reader.ReadFloat();
            gameInfo.stealInfo.steal1Bto2B = reader.ReadBoolean();
            gameInfo.stealInfo.steal2Bto3B = reader.ReadBoolean();
            gameInfo.stealInfo.steal3BtoHome = reader.ReadBoolean();


            gameInfo.pitchRelease = (PitchRelease)reader.ReadByte();
            gameInfo.holdBase = (BaseType)reader.ReadByte();


            // A true flag forces Balls. A false flag leaves the previous hit result as it was.
            bool isBall = reader.ReadBoolean();
            if (isBall)
            {
                gameInfo.hitResult = HitResult.Balls;
            }

            // A hold base below Base_3 has the defense AI hold the runner at the matching base and
            // enters Hold instead of throwing. Any other value starts the pitch.
            if (gameInfo.holdBase < BaseType.Base_3)
            {
                switch (gameInfo.holdBase)
                {
                    case BaseType.Base_1:
                        gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base1);
                        break;
                    case BaseType.Base_2:
                        gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base2);
                        break;
                    case BaseType.Base_3:
                        gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base3);
                        break;
                }

                gameMgr.SetGameState(StateType.Hold);
            }
            else
            {
                gameMgr.SetGameState(StateType.ThrowStart);
            }
        }

        /// <summary>
        /// The attack client reports the pitch outcome as the hit-result byte.
        /// </summary>
        public void OnSend_N_MATCH_THROWEND()
        {
            if (!isAttackControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_THROWEND);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_THROWEND);

            writer.Serialize((byte)gameInfo.hitResult);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Stores the outcome, marks the attack side's throw as ended, and enters ThrowEnd.
        /// </summary>
        public void Recv_E_MATCH_THROWEND(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_THROWEND);

            gameInfo.hitResult = (HitResult)reader.ReadByte();

            gameInfo.isAttackThrowEnd = true;

            gameMgr.SetGameState(StateType.ThrowEnd);
        }

        /// <summary>
        /// The attack client reports a bunt press or release, with the bunt type.
        /// </summary>
        public void OnSend_N_MATCH_BUNT()
        {
            if (!isAttackControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_BUNT);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BUNT);
            writer.Serialize(gameInfo.isBuntReady);
            writer.Serialize((byte)gameInfo.buntType);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Mirrors the batter's bunt stance on this client. Once a swing has been recorded for the
        /// pitch, the packet is ignored and none of its fields are read.
        /// </summary>
        public void Recv_E_MATCH_BUNT(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BUNT);
            if (gameInfo.isSwing)
            {
                Debug.LogWarning("already swing");
                return;
            }

            gameInfo.isBuntReady = reader.ReadBoolean();

            // The AI bunt flag always follows the received ready flag, whether it is pressed or
            // released.
            gameInfo.aiBunt = gameInfo.isBuntReady;

            gameInfo.buntType = (BuntType)reader.ReadByte();
            if (gameInfo.isBuntReady)
            {
                gameInterface.OnPressBunt(gameInfo.buntType);
            }
            else
            {
                gameInterface.OnReleaseBunt(gameInfo.buntType);
            }
        }

        /// <summary>
        /// The attack client sends the full swing. Field order: hit position x, y, z; LH, LR,
        /// force; indicator x, y; swing type; three error values; hit result; catch type. Then
        /// comes a fixed catch block (first catcher, second catcher, fumble), nine actions, nine
        /// reach times, and finally the slice fields. Recv_E_MATCH_SWING reads them in this order.
        /// </summary>
        public void OnSend_N_MATCH_SWING()
        {
            if (!isAttackControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SWING);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SWING);

            writer.Serialize(gameInfo.hitPos.x);
            writer.Serialize(gameInfo.hitPos.y);
            writer.Serialize(gameInfo.hitPos.z);

            writer.Serialize(gameInfo.LHValue);
            writer.Serialize(gameInfo.LRValue);
            writer.Serialize(gameInfo.hitForce);

            writer.Serialize(gameInfo.hitIndicatorPos.x);
            writer.Serialize(gameInfo.hitIndicatorPos.y);

            writer.Serialize((byte)gameInfo.swingType);
            writer.Serialize(gameInfo.errorLRDegeree);
            writer.Serialize(gameInfo.errorLHDegeree);
            writer.Serialize(gameInfo.errorPower);

            writer.Serialize((byte)gameInfo.hitResult);

            writer.Serialize((byte)gameMgr.defenseAIMgr.HitBallCatchType);
            // Either lookup can yield null. That decides which of the two catch-block layouts
            // below is written.
            DefenseAI first_catchplayer = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchPlayerPosition);
            DefenseAI second_catchplayer = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchErrorPlayerPosition);
            // With no first catcher, zeros fill the same widths as a real block, so the byte
            // layout never changes. The widths are position, action, time for each catcher, plus
            // the fumble byte.
            if (first_catchplayer == null)
            {
                writer.Serialize((byte)0);
                writer.Serialize((byte)0);
                writer.Serialize((float)0.0f);

                writer.Serialize((byte)0);
                writer.Serialize((byte)0);
                writer.Serialize((float)0.0f);
                writer.Serialize((byte)0);

                // Nine actions, then nine reach times, are written for positions ePP_P through
                // ePP_RF in order. The receiver stores them by index 0 to 8. Fielders covering a
                // base, and empty positions, are sent as 0.
                for (E_PLAYER_POSITION ePos = E_PLAYER_POSITION.ePP_P; ePos <= E_PLAYER_POSITION.ePP_RF; ePos++)
                {
                    DefenseAI defenseCheck = gameMgr.defenseAIMgr.GetDefensePlayer(ePos);
                    if (defenseCheck == null || defenseCheck.IsBaseCoveringAction() == true)
                    {
                        writer.Serialize((byte)0);
                    }
                    else
                    {
                        writer.Serialize((byte)defenseCheck.CurAction);
                    }
                }
                for (E_PLAYER_POSITION ePos = E_PLAYER_POSITION.ePP_P; ePos <= E_PLAYER_POSITION.ePP_RF; ePos++)
                {
                    DefenseAI defenseCheck = gameMgr.defenseAIMgr.GetDefensePlayer(ePos);
                    if (defenseCheck == null || defenseCheck.IsBaseCoveringAction() == true)
                    {
                        writer.Serialize((float)0.0f);
                    }
                    else
                    {
                        writer.Serialize((float)defenseCheck.ReachTime);
                    }
                }
            }
            else
            {
                // The pitcher-catcher delay is replaced by the catcher's queued next action. Fence
                // tracking is sent as catch-reach-before-ball, which the receiver turns into a
                // delayed forced action.
                DEFENSE_ACTION FirstAction = first_catchplayer.CurAction;
                if (FirstAction == DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY)
                    FirstAction = first_catchplayer.NextAction;
                if (FirstAction == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING)
                    FirstAction = DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL;
                writer.Serialize((byte)gameMgr.defenseAIMgr.CatchPlayerPosition);
                writer.Serialize((byte)FirstAction);
                writer.Serialize((float)gameMgr.defenseAIMgr.CatchTargetTime);

                // With no second catcher its slot and the fumble byte are zero, and the receiver
                // then takes the single-catcher path.
                if (second_catchplayer == null)
                {
                    writer.Serialize((byte)0);
                    writer.Serialize((byte)0);
                    writer.Serialize((float)0.0f);
                    writer.Serialize((byte)0);
                }
                else
                {
                    // The second catcher only gets the delay substitution. A fence-tracking action
                    // is sent unchanged.
                    DEFENSE_ACTION SecondAction = second_catchplayer.CurAction;
                    if (SecondAction == DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY)
                        SecondAction = second_catchplayer.NextAction;
                    writer.Serialize((byte)gameMgr.defenseAIMgr.CatchErrorPlayerPosition);
                    writer.Serialize((byte)SecondAction);
                    writer.Serialize((float)gameMgr.defenseAIMgr.CatchErrorTargetTime);
                    writer.Serialize((byte)gameMgr.defenseAIMgr.FumblePlayer);
                }

                // The same per-position action and reach-time arrays as in the branch above,
                // written in order from ePP_P to ePP_RF. Base-covering and empty positions are
                // written as 0.
                for (E_PLAYER_POSITION ePos = E_PLAYER_POSITION.ePP_P; ePos <= E_PLAYER_POSITION.ePP_RF; ePos++)
                {
                    DefenseAI defesneCheck = gameMgr.defenseAIMgr.GetDefensePlayer(ePos);
                    if (defesneCheck == null || defesneCheck.IsBaseCoveringAction() == true)
                    {
                        writer.Serialize((byte)0);
                    }
                    else
                    {
                        writer.Serialize((byte)defesneCheck.CurAction);
                    }
                }
                for (E_PLAYER_POSITION ePos = E_PLAYER_POSITION.ePP_P; ePos <= E_PLAYER_POSITION.ePP_RF; ePos++)
                {
                    DefenseAI defesneCheck = gameMgr.defenseAIMgr.GetDefensePlayer(ePos);
                    if (defesneCheck == null || defesneCheck.IsBaseCoveringAction() == true)
                    {
                        writer.Serialize((float)0.0f);
                    }
                    else
                    {
                        writer.Serialize((float)defesneCheck.ReachTime);
                    }
                }
            }

            // slice
            writer.Serialize(gameInfo.hitSlice);
            writer.Serialize(gameInfo.sliceAngle);
            writer.Serialize(gameInfo.slicePoint);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Replays the remote swing on this client. It reads the fields, rebuilds the hit ball,
        /// applies the sender's fielding decisions so both clients field alike, and then triggers
        /// the bunt or swing.
        /// </summary>
        public void Recv_E_MATCH_SWING(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_SWING);
            float x = reader.ReadFloat();
            float y = reader.ReadFloat();
            float z = reader.ReadFloat();
            gameInfo.hitPos = new Vector3(x, y, z);

            gameInfo.LHValue = reader.ReadFloat();
            gameInfo.LRValue = reader.ReadFloat();
            gameInfo.hitForce = reader.ReadFloat();

            float angleX = reader.ReadFloat();
            float angleY = reader.ReadFloat();
            gameInfo.hitIndicatorPos = new Vector2(angleX, angleY);

            gameInfo.swingType = (SwingType)reader.ReadByte();
            gameInfo.errorLRDegeree = reader.ReadFloat();
            gameInfo.errorLHDegeree = reader.ReadByte();
            gameInfo.errorPower = reader.ReadByte();

            gameInfo.hitResult = (HitResult)reader.ReadByte();
            // The catch type is applied at once, even when the swing turns out not to be a hit.
            gameMgr.defenseAIMgr.HitBallCatchType = (HITBALL_CATCH_TYPE)reader.ReadByte();

            // Player Data
            E_PLAYER_POSITION e_PlayerPos0 = (E_PLAYER_POSITION)reader.ReadByte();
            DEFENSE_ACTION e_DefenseAction0 = (DEFENSE_ACTION)reader.ReadByte();
            float f_Timer0 = reader.ReadFloat();

            E_PLAYER_POSITION e_PlayerPos1 = (E_PLAYER_POSITION)reader.ReadByte();
            DEFENSE_ACTION e_DefenseAction1 = (DEFENSE_ACTION)reader.ReadByte();
            float f_Timer1 = reader.ReadFloat();
            E_PLAYER_POSITION e_PlayerPosFumble = (E_PLAYER_POSITION)reader.ReadByte();

            // Index 0 to 8 holds the entry for position index + 1, matching the sender's loop from
            // ePP_P.
            DEFENSE_ACTION[] e_DefenseActions = new DEFENSE_ACTION[9];
            float[] f_DefenseTimers = new float[9];
            for (int eIndex = 0; eIndex < e_DefenseActions.Length; eIndex++)
            {
                e_DefenseActions[eIndex] = (DEFENSE_ACTION)reader.ReadByte();
            }
            for (int eIndex = 0; eIndex < f_DefenseTimers.Length; eIndex++)
            {
                f_DefenseTimers[eIndex] = reader.ReadFloat();
            }

            // slice
            gameInfo.hitSlice = reader.ReadBoolean();
            gameInfo.sliceAngle = reader.ReadFloat();
            gameInfo.slicePoint = reader.ReadFloat();

            // Marks the swing as done. From now on, bunt packets for this pitch are ignored.
            gameInfo.isSwing = true;

            // The AI swing flag is set only for a full swing, not when bunting.
            if (!gameInfo.isBuntReady)
                gameInfo.aiSwing = true;

            // A hit-by-pitch never counts as a hit. For example, a swing type that IsHit accepts
            // still gives isHit false when the result is HitByPitch.
            gameInfo.isHitByPitch = gameInfo.hitResult == HitResult.HitByPitch;
            gameInfo.isHit = gameInfo.IsHit(gameInfo.swingType) && gameInfo.isHitByPitch == false;

            // The defense AI and its fielders are stopped (they start at the hit, as on the
            // swinging device) and its clock reset before the received actions are applied, so no
            // local decision runs over them; no catch is made yet (a return throw of the last play
            // may have been caught after the pitch's reset).
            gameMgr.defenseAIMgr.SetPlay(false);
            gameMgr.defenseAIMgr.CurTime = 0.0f;
            gameMgr.defenseAIMgr.BallCatchDone = false;
            // Only a ball in play gets a hit ball and fielding setup. Any other swing goes
            // straight to OnBunt or OnSwing below.
            if (gameInfo.isHit)
            {
                // The ball is created first, because CheckFoulBall judges the ball that now
                // exists.
                gameMgr.ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);
                gameInfo.isFoul = playerMgr.CheckFoulBall(0);


                // For positions 1 to 9, the first catcher is skipped unless its array action is
                // fence tracking. The second catcher is always skipped, since both are set up
                // after this loop. Every other fielder gets the sent action and time, with a zero
                // target. For example, e_PlayerPos0 = 6 skips index 5.
                for (int index = 0; index < 9; index++)
                {
                    if ((int)e_PlayerPos0 == (index + 1))
                    {
                        if (e_DefenseActions[index] == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING)
                        {
                            gameMgr.defenseAIMgr.GetDefensePlayer((E_PLAYER_POSITION)(index + 1))
                                .SetAction(e_DefenseActions[index], Vector3.zero, f_DefenseTimers[index], DEFENSE_ACTION.eDR_NONE);
                        }
                        continue;
                    }
                    if ((int)e_PlayerPos1 == (index + 1))
                        continue;

                    gameMgr.defenseAIMgr.GetDefensePlayer((E_PLAYER_POSITION)(index + 1))
                        .SetAction(e_DefenseActions[index], Vector3.zero, f_DefenseTimers[index], DEFENSE_ACTION.eDR_NONE);
                }

                // When a second catcher was sent, both catchers, their times and the fumbling
                // fielder are stored, and the error scenario takes over the catch.
                if (e_PlayerPos1 != E_PLAYER_POSITION.ePP_NONE)
                {
                    gameMgr.defenseAIMgr.CatchPlayerPosition = e_PlayerPos0;
                    gameMgr.defenseAIMgr.CatchTargetTime = f_Timer0;

                    gameMgr.defenseAIMgr.CatchErrorPlayerPosition = e_PlayerPos1;
                    gameMgr.defenseAIMgr.CatchErrorTargetTime = f_Timer1;
                    gameMgr.defenseAIMgr.FumblePlayer = e_PlayerPosFumble;

                    gameMgr.defenseAIMgr.Receive_Error_DefenseSenario(e_DefenseAction0, e_DefenseAction1);
                }
                else if (e_PlayerPos0 != E_PLAYER_POSITION.ePP_NONE)
                {
                    // Single-catcher case: the catcher position and target time are stored before
                    // the lookup, which reads them back.
                    gameMgr.defenseAIMgr.CatchPlayerPosition = e_PlayerPos0;
                    gameMgr.defenseAIMgr.CatchTargetTime = f_Timer0;

                    DefenseAI aiCheck = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchPlayerPosition);
                    if (aiCheck != null)
                    {
                        // A fence-play catch is not applied directly. It is queued after the
                        // fielder's current reach, with an extra delay that depends on defense
                        // status.
                        if (e_DefenseAction0 == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
                        {
                            // Builds a defense value from C_Defense, with D_Position scaled by
                            // 0.01. For example, a D_Position of 80 is passed as 0.8.
                            float fDefense = aiCheck.m_Player.playerStatus.CalcBaseStatus(
                                aiCheck.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense), 0.0f,
                                aiCheck.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position) * 0.01f);

                            // Maps that defense value between the table's fence-play minimum and
                            // maximum delays.
                            float fExtraTime = Utility.CalcStatus(
                                AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MIN),
                                AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MAX), fDefense);

                            // For example, a ReachTime of 1.2 plus an extra 0.3 queues the catch
                            // at 1.5.
                            float fRemainTime = aiCheck.ReachTime + fExtraTime;

                            aiCheck.ForceNextAction(DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL,
                                gameMgr.defenseAIMgr.BallCatchTargetPosition,
                                fRemainTime, gameMgr.defenseAIMgr.CatchTargetTime, DEFENSE_ACTION_BASE.None);
                        }
                        else
                        {
                            aiCheck.SetAction(e_DefenseAction0,
                                gameMgr.defenseAIMgr.BallCatchTargetPosition,
                                gameMgr.defenseAIMgr.CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
                        }
                    }

                    // Runs the usual post-selection setup once the catcher's action is in place.
                    gameMgr.defenseAIMgr.Setting_AfterCatchPlayerSelect();
                }
                else if (!gameInfo.isFoul && gameMgr.gameInfo.hitResult == HitResult.Homerun)
                {
                    // No catcher was sent and the ball is a fair home run, so only base coverage
                    // is chosen, from the ball's physics.
                    Vector3 vImpactPosition = gameMgr.ballMgr.ballPhysics.GetImpactPosition();
                    float fOverFenceTime = gameMgr.ballMgr.ballPhysics.GetBallBounceItem().GetOverFenceTime();

                    DefenseAIUtility.SelectBaseCoverPlayer(gameMgr.ballMgr.ballPhysics);
                }
                else if (!gameInfo.isFoul && gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
                {
                    // The same for a fair ground-rule double: base coverage only.
                    Vector3 vImpactPosition = gameMgr.ballMgr.ballPhysics.GetImpactPosition();
                    float fImpactTime = gameMgr.ballMgr.ballPhysics.GetBallBounceItem().GetImpactTime();

                    DefenseAIUtility.SelectBaseCoverPlayer(gameMgr.ballMgr.ballPhysics);
                }
                else
                {
                    // No catcher and any other result, fouls included, get the same post-selection
                    // setup as a normal catch.
                    gameMgr.defenseAIMgr.Setting_AfterCatchPlayerSelect();
                }

                // Runs after every ballPhysics query above has been made.
                gameMgr.ballMgr.ResetPhysics();
            }

            // Runs for hits and non-hits alike. The ready flag decides between bunt and swing.
            if (gameInfo.isBuntReady)
            {
                gameMgr.OnBunt();
            }
            else
            {
                gameMgr.OnSwing();
            }
        }

        /// <summary>
        /// The attack client reports the hit result as one byte.
        /// </summary>
        public void OnSend_N_MATCH_HIT()
        {
            if (!isAttackControl)
            {
                return;
            }
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_HIT);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_HIT);

            writer.Serialize((byte)gameInfo.hitResult);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Only marks the attack side's throw as ended. The packet's fields are not read.
        /// </summary>
        public void Recv_E_MATCH_HIT(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_HIT);

            gameInfo.isAttackThrowEnd = true;
        }

        /// <summary>
        /// The defense client reports that a runner reached a base. It is sent only while in
        /// Control. The role is written as an offset from ePP_BATTER; for example, a role two past
        /// the batter is sent as 2.
        /// </summary>
        public void OnSend_N_MATCH_ATTACKER_BASE_REACH(Player player)
        {
            if (!isDefenseControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH);

            if (gameMgr.GetGameState() != StateType.Control)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH);
            writer.Serialize((byte)(player.playerRole - E_PLAYER_POSITION.ePP_BATTER));
            writer.Serialize((byte)player.runState);
            writer.Serialize((byte)player.aiAttack.currentBase);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Places the named runner on the base the run state points to. A late packet first brings
        /// a ControlEnd client back into Control.
        /// </summary>
        public void Recv_E_MATCH_ATTACKER_BASE_REACH(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control);
            }

            byte e_Pos = reader.ReadByte();
            E_PLAYER_POSITION ePos = E_PLAYER_POSITION.ePP_BATTER + e_Pos;

            E_RUN_STATE eRunState = (E_RUN_STATE)reader.ReadByte();

            Player player = gameMgr.playerMgr.GetPlayer(ePos);
            if (player != null && player.aiAttack != null)
            {
                // Return and RunTo states both map to the base named in the state. For example,
                // Return2B and RunTo2B both give Base_2. A state not listed leaves safeBase
                // unchanged, but the runner is still repositioned.
                switch (eRunState)
                {
                    case E_RUN_STATE.Return1B:
                        player.aiAttack.safeBase = (int)BaseType.Base_1;
                        break;
                    case E_RUN_STATE.Return2B:
                        player.aiAttack.safeBase = (int)BaseType.Base_2;
                        break;
                    case E_RUN_STATE.Return3B:
                        player.aiAttack.safeBase = (int)BaseType.Base_3;
                        break;
                    case E_RUN_STATE.RunTo1B:
                        player.aiAttack.safeBase = (int)BaseType.Base_1;
                        break;
                    case E_RUN_STATE.RunTo2B:
                        player.aiAttack.safeBase = (int)BaseType.Base_2;
                        break;
                    case E_RUN_STATE.RunTo3B:
                        player.aiAttack.safeBase = (int)BaseType.Base_3;
                        break;
                    case E_RUN_STATE.RunToH:
                        player.aiAttack.safeBase = (int)BaseType.Base_H;
                        break;
                }

                player.SetPosition(Utility.GetBasePos(player.aiAttack.safeBase));
            }
        }

        /// <summary>
        /// The attack client reports a runner's new target, together with the runner's current
        /// position. It is sent only in Control or Throw.
        /// </summary>
        public void OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(E_PLAYER_POSITION role, E_RUN_STATE runState)
        {
            if (!isAttackControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE);

            if (gameMgr.GetGameState() != StateType.Control && gameMgr.GetGameState() != StateType.Throw)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE);
            writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
            writer.Serialize((byte)runState);

            Player player = playerMgr.GetPlayer(role);
            Vector3 vPos = player.GetPosition();
            writer.Serialize(vPos.x);
            writer.Serialize(vPos.y);
            writer.Serialize(vPos.z);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Restarts a runner toward a new base, starting from the sender's position. A late packet
        /// first brings a ControlEnd client back into Control.
        /// </summary>
        public void Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control);
            }

            byte e_Pos = reader.ReadByte();
            E_PLAYER_POSITION ePos = (E_PLAYER_POSITION)(e_Pos + (byte)E_PLAYER_POSITION.ePP_BATTER);

            E_RUN_STATE eRunState = (E_RUN_STATE)reader.ReadByte();
            Vector3 vPos = Vector3.zero;

            vPos.x = reader.ReadFloat();
            vPos.y = reader.ReadFloat();
            vPos.z = reader.ReadFloat();


            PlayerAIAttack player = gameMgr.playerMgr.runnerMgr.GetRunner(ePos);
            if (player != null)
            {
                // Zero means no target. RunTo1B and any unlisted state keep it at 0, so the packet
                // then has no effect.
                int nextBase = 0;
                switch (eRunState)
                {
                    case E_RUN_STATE.Return1B:
                        nextBase = (int)BaseType.Base_1;
                        break;
                    case E_RUN_STATE.Return2B:
                        nextBase = (int)BaseType.Base_2;
                        break;
                    case E_RUN_STATE.Return3B:
                        nextBase = (int)BaseType.Base_3;
                        break;
                    case E_RUN_STATE.RunTo2B:
                        nextBase = (int)BaseType.Base_2;
                        break;
                    case E_RUN_STATE.RunTo3B:
                        nextBase = (int)BaseType.Base_3;
                        break;
                    case E_RUN_STATE.RunToH:
                        nextBase = (int)BaseType.Base_H;
                        break;
                }

                if (nextBase != 0)
                {
                    // The runner is snapped to the sender's position before the run starts, so
                    // both clients run from the same point.
                    player.SetPlayerPosition(vPos);
                    playerMgr.runnerMgr.SetBaseRun_Network(ePos, nextBase);
                }
            }
        }

        /// <summary>
        /// The defense client sends a fielder's run to a base. It is sent only in Control. Field
        /// order: role, position x, y, z, target base, target time, delay, give-up player, run-tag
        /// flag.
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(E_PLAYER_POSITION playerRole, Vector3 playerPos
            , DEFENSE_ACTION_BASE TargetBase, float fTargetTime, float fDelay, E_PLAYER_POSITION GiveUpPlayer, bool bRunTag)
        {
            if (!isDefenseControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE);

            if (gameMgr.GetGameState() != StateType.Control)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE);
            writer.Serialize((byte)playerRole);
            writer.Serialize((float)playerPos.x);
            writer.Serialize((float)playerPos.y);
            writer.Serialize((float)playerPos.z);
            writer.Serialize((byte)TargetBase);
            writer.Serialize((float)fTargetTime);
            writer.Serialize((float)fDelay);
            writer.Serialize((byte)GiveUpPlayer);
            writer.Serialize(bRunTag);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Reads the fields in send order and hands them unchanged to the defense AI. A late packet
        /// first brings a ControlEnd client back into Control.
        /// </summary>
        public void Recv_E_MATCH_DEFENDER_RUN_TO_BASE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control);
            }

            E_PLAYER_POSITION eRole = (E_PLAYER_POSITION)reader.ReadByte();
            float fX = reader.ReadFloat();
            float fY = reader.ReadFloat();
            float fZ = reader.ReadFloat();
            Vector3 vPlayerPos = new Vector3(fX, fY, fZ);
            DEFENSE_ACTION_BASE eTargetBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
            float fTargetTime = reader.ReadFloat();
            float fDelay = reader.ReadFloat();
            E_PLAYER_POSITION GiveUp = (E_PLAYER_POSITION)reader.ReadByte();
            bool bRunTag = reader.ReadBoolean();

            gameMgr.defenseAIMgr.Setup_Defender_RunTo_Base(
                eRole, vPlayerPos, eTargetBase, fTargetTime, fDelay, GiveUp, bRunTag);
        }

        /// <summary>
        /// The defense client sends a fielder's throw. It is allowed in Control and also in
        /// ThrowEnd.
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_THROW(E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole
            , DEFENSE_ACTION_BASE targetBase, Vector3 targetPosition, float fThrowStartTime
            , float fThrowAngle, float fThrowSpeed, byte MoveCatchType, byte ThrowError, float fThrowTargetTime, bool bOpenBaseCatch)
        {
            if (!isDefenseControl)
            {
                return;
            }
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW);

            if (gameMgr.GetGameState() != StateType.Control && gameMgr.GetGameState() != StateType.ThrowEnd)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW);
            writer.Serialize((byte)throwPlayerRole);
            writer.Serialize((byte)throwTargetRole);
            writer.Serialize((byte)targetBase);
            writer.Serialize(targetPosition.x);
            writer.Serialize(targetPosition.y);
            writer.Serialize(targetPosition.z);
            writer.Serialize(fThrowStartTime);
            writer.Serialize(fThrowAngle);
            writer.Serialize(fThrowSpeed);
            writer.Serialize(MoveCatchType);
            writer.Serialize(ThrowError);
            writer.Serialize(fThrowTargetTime);
            writer.Serialize(bOpenBaseCatch);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Reads the throw in send order. The target time, sent after the error byte, is passed to
        /// Setup_Defender_Throw right after the start time, and the catch and error bytes are cast
        /// back to their enums.
        /// </summary>
        public void Recv_E_MATCH_DEFENDER_THROW(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control);
            }

            E_PLAYER_POSITION eThrowPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            E_PLAYER_POSITION eTargetPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            DEFENSE_ACTION_BASE eTargetBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
            float fX = reader.ReadFloat();
            float fY = reader.ReadFloat();
            float fZ = reader.ReadFloat();
            Vector3 vTargetPos = new Vector3(fX, fY, fZ);
            float fThrowStartTime = reader.ReadFloat();
            float fAngle = reader.ReadFloat();
            float fSpeed = reader.ReadFloat();
            byte MoveCatchType = reader.ReadByte();
            byte ThrowError = reader.ReadByte();
            float fThrowTargetTime = reader.ReadFloat();
            bool bOpenBaseCatch = reader.ReadBoolean();

            gameMgr.defenseAIMgr.Setup_Defender_Throw(
                eThrowPlayer, eTargetPlayer, eTargetBase, vTargetPos
                , fThrowStartTime, fThrowTargetTime, fAngle, fSpeed, (MOVE_CATCH_TYPE)MoveCatchType
                , bOpenBaseCatch, (THROW_ERROR_TYPE)ThrowError);
        }

        /// <summary>
        /// The defense client reports a fielder reaching a base. It is sent only in Control. The
        /// role is an offset from ePP_BATTER.
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut = false)
        {
            if (!isDefenseControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH);

            if (gameMgr.GetGameState() != StateType.Control)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH);
            writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
            writer.Serialize((byte)throwErrorPlayer);
            writer.Serialize(bOut);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Judges the named runner and charges any throwing error. A late packet first brings a
        /// ControlEnd client back into Control.
        /// </summary>
        public void Recv_E_MATCH_DEFENDER_BASE_REACH(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control);
            }

            byte eRole = reader.ReadByte();
            E_PLAYER_POSITION ePos = (E_PLAYER_POSITION)(eRole + E_PLAYER_POSITION.ePP_BATTER);
            E_PLAYER_POSITION eThrowErrorPos = (E_PLAYER_POSITION)reader.ReadByte();
            bool bOut = reader.ReadBoolean();

            // Only the batter and the runners up to ePP_RUNNER_3B are judged. Any other role
            // offset is ignored.
            if (ePos >= E_PLAYER_POSITION.ePP_BATTER && ePos <= E_PLAYER_POSITION.ePP_RUNNER_3B)
            {
                gameMgr.OnJudgeRunnerOut(ePos, bOut);
            }

            // A non-NONE position adds one error to that fielder for the current turn, provided
            // the fielder exists.
            if (eThrowErrorPos != E_PLAYER_POSITION.ePP_NONE)
            {
                DefenseAI eCheck = gameMgr.defenseAIMgr.GetDefensePlayer(eThrowErrorPos);

                if (eCheck != null)
                    eCheck.AddCurrentTurnErrorCount();
            }
        }

        /// <summary>
        /// Same layout as the base-reach packet. It is also allowed during Hold, the state
        /// Recv_E_MATCH_THROW enters for a runner hold.
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_BASE_TAG(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut = false)
        {
            if (!isDefenseControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG);

            if (gameMgr.GetGameState() != StateType.Control && gameMgr.GetGameState() != StateType.Hold)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG);
            writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
            writer.Serialize((byte)throwErrorPlayer);
            writer.Serialize(bOut);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Handled exactly like Recv_E_MATCH_DEFENDER_BASE_REACH: the runner is judged, then any
        /// throwing error is charged.
        /// </summary>
        public void Recv_E_MATCH_DEFENDER_BASE_TAG(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control);
            }

            byte eRole = reader.ReadByte();
            E_PLAYER_POSITION ePos = (E_PLAYER_POSITION)(eRole + E_PLAYER_POSITION.ePP_BATTER);
            E_PLAYER_POSITION eThrowErrorPos = (E_PLAYER_POSITION)reader.ReadByte();
            bool bOut = reader.ReadBoolean();

            if (ePos >= E_PLAYER_POSITION.ePP_BATTER && ePos <= E_PLAYER_POSITION.ePP_RUNNER_3B)
            {
                gameMgr.OnJudgeRunnerOut(ePos, bOut);
            }

            if (eThrowErrorPos != E_PLAYER_POSITION.ePP_NONE)
            {
                DefenseAI eCheck = gameMgr.defenseAIMgr.GetDefensePlayer(eThrowErrorPos);

                if (eCheck != null)
                    eCheck.AddCurrentTurnErrorCount();
            }
        }

        /// <summary>
        /// The attack client sends lead distances for runners on 1B, 2B and 3B, in that order.
        /// </summary>
        public void OnSend_N_MATCH_LEAD(float dist1B, float dist2B, float dist3B)
        {
            if (!isAttackControl)
            {
                return;
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LEAD);
            writer.Serialize(dist1B);
            writer.Serialize(dist2B);
            writer.Serialize(dist3B);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Applies only positive distances. Entry i goes to the runner at ePP_BATTER + (i + 1). For
        /// example, [0, 1.5, 0] moves only the second runner.
        /// </summary>
        public void Recv_E_MATCH_LEAD(PacketRead reader)
        {
            float[] leadDist = new float[3];
            leadDist[0] = reader.ReadFloat();
            leadDist[1] = reader.ReadFloat();
            leadDist[2] = reader.ReadFloat();

            for (int i = 0; i < leadDist.Length; i++)
            {
                if (0.0f < leadDist[i])
                {
                    PlayerAIAttack player = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER + (i + 1));
                    if (player != null)
                    {
                        player.SetLeadPosition(leadDist[i]);
                    }
                }
            }
        }

        /// <summary>
        /// The defense client sends the current formation id.
        /// </summary>
        public void OnSend_N_MATCH_SWITCH_DEFFORM()
        {
            if (!isDefenseControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM);
            writer.Serialize(defenseTeam.defenseForm.formationId);

            writer.SendPacketAx();
        }

        /// <summary>
        /// The formation is applied before the interface is refreshed, so the interface shows the
        /// adjusted formation.
        /// </summary>
        public void Recv_E_MATCH_SWITCH_DEFFORM(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM);

            defenseTeam.defenseForm.formationId = reader.ReadInt32();

            gameMgr.AdjustDefenseFormation();
            gameMgr.gameInterface.OnRefreshFormShift();
        }

        /// <summary>
        /// The decrement flag is written before the pause flag. Any client may send this.
        /// </summary>
        public void OnSend_N_MATCH_PAUSE(bool pause, bool bDecease = false)
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PAUSE);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PAUSE);
            writer.Serialize(bDecease);
            writer.Serialize(pause);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Applies a pause update, closing any waiting screen first.
        /// </summary>
        public void Recv_E_MATCH_PAUSE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PAUSE);

            WaitingUI.Active(false, null);

            var isHomePause = 0 < reader.ReadByte() ? true : false;
            var isAwayPause = 0 < reader.ReadByte() ? true : false;

            var homePauseCount = reader.ReadInt32();
            var awayPauseCount = reader.ReadInt32();

            // A count that differs from the local one can only drop, to at most one below it, and
            // never below 0 (see the clamp below). For example, local 3 and server 3 stays 3;
            // local 3 and server 5 gives 2; local 0 and server 2 gives -1, which becomes 0.
            homePauseCount = (gameMgr.homeTeam.pauseCount != homePauseCount
                ? Mathf.Min(gameMgr.homeTeam.pauseCount - 1, homePauseCount)
                : homePauseCount);

            awayPauseCount = (gameMgr.awayTeam.pauseCount != awayPauseCount
                ? Mathf.Min(gameMgr.awayTeam.pauseCount - 1, awayPauseCount)
                : awayPauseCount);

            gameMgr.homeTeam.pauseCount = Mathf.Max(0, homePauseCount);
            gameMgr.awayTeam.pauseCount = Mathf.Max(0, awayPauseCount);

            // Which flag counts as this client's depends only on whether the away team is this
            // client's team; otherwise the home flags are used.
            gameInfo.isMyPause = gameMgr.awayTeam.isMyTeam ? isAwayPause : isHomePause;
            gameInfo.isOtherPause = gameMgr.awayTeam.isMyTeam ? isHomePause : isAwayPause;

            // Enters Pause, and plays the call sound, only once. A packet with both flags false
            // does not leave Pause here.
            if (isHomePause || isAwayPause)
            {
                if (gameMgr.GetGameState() != StateType.Pause)
                {
                    gameMgr.SetGameState(StateType.Pause);
                    gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
                }
            }
        }

        /// <summary>
        /// Sends the side, a count byte, then outgoing and incoming id pairs.
        /// </summary>
        public void OnSend_N_MATCH_PLAYER_CHANGE(bool bAway, List<ChangeData> datas)
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE);
            writer.Serialize(bAway);
            writer.Serialize((byte)datas.Count);

            for (int i = 0; i < datas.Count; i++)
            {
                writer.Serialize(datas[i].outPlayerID);
                writer.Serialize(datas[i].inPlayerID);
            }

            writer.SendPacketAx();
        }

        /// <summary>
        /// Applies a lineup rebuild for one team, where 0 means away and any other value home. It
        /// then applies substitutions and decides whether a change screen is needed.
        /// </summary>
        public void Recv_E_MATCH_TEAM_ADJUST(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST);

            byte teamOwner = reader.ReadByte();
            Team team = (teamOwner == 0) ? gameMgr.awayTeam : gameMgr.homeTeam;

            {
                byte playerCount = reader.ReadByte();
                for (int i = 0; i < playerCount; i++)
                {
                    int playerId = reader.ReadInt32();
                    sbyte pPosition = (sbyte)reader.ReadByte();
                    byte pIndex = reader.ReadByte();
                    sbyte bPosition = (sbyte)reader.ReadByte();
                    byte bIndex = reader.ReadByte();

                    Player player = team.FindPlayer(playerId);
                    if (player != null)
                    {
                        // Out-of-range positions are stored as -1. Both the pitcher and batter
                        // positions use this rule. For example, 14 becomes -1, and a byte 200 read
                        // as sbyte (-56) also becomes -1.
                        if (pPosition > 13 || pPosition <= -1) pPosition = -1;

                        player.playerBase.pitcherPosition = (PlayerPosition)pPosition;
                        player.playerBase.pitcherIndex = pIndex;

                        if (bPosition > 13 || bPosition <= -1) bPosition = -1;

                        player.playerBase.batterPosition = (PlayerPosition)bPosition;
                        player.playerBase.batterIndex = bIndex;

                        // Both positions and indexes are stored before the lineup data is reset
                        // and the player is placed.
                        player.ResetLineupData();
                        team.LocatePosition(player);
                    }
                }
            }

            {
                byte changeCount = reader.ReadByte();
                for (int i = 0; i < changeCount; i++)
                {
                    int outPlayerId = reader.ReadInt32();
                    int inPlayerId = reader.ReadInt32();

                    team.ChangePlayer(outPlayerId, inPlayerId);
                }
            }

            // Pending changes on either team open the ChangePlayer state. Otherwise the
            // controlling or AI client, or any client in the Network module, reports completion.
            if ((gameMgr.homeTeam.changeList.Count > 0) || (gameMgr.awayTeam.changeList.Count > 0))
            {
                gameMgr.SetGameState(StateType.ChangePlayer);
            }
            else if (team.isControl || team.isAI || gameMgr.curModuleType == PlayModuleType.Network)
            {
                OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
            }
        }

        /// <summary>
        /// Handles the result of a substitution menu. The next byte selects immediate application,
        /// a normal follow-up, a menu close, or anything else, which resumes play. Note that the
        /// away team is paired with FieldType.Home here.
        /// </summary>
        public void Recv_E_MATCH_PLAYER_CHANGE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE);

            WaitingUI.Active(false, null);
            var next = reader.ReadByte();
            var isAwayTeam = reader.ReadBoolean();

            var team = isAwayTeam ? gameMgr.awayTeam : gameMgr.homeTeam;
            var fieldType = isAwayTeam ? FieldType.Home : FieldType.Away;

            if (next == (byte)ChangeNextType.IMMEDIATE)
            {
                // Holds the ids of the runners on 1B to 3B from before the change. An empty base
                // stays 0.
                int[] prevRunners = new int[3];
                if (gameMgr.playerMgr.IsEmptyRunner() == false)
                {
                    Player runner = null;
                    for (int i = 0; i < prevRunners.Length; i++)
                    {
                        runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                        if (runner != null)
                        {
                            prevRunners[i] = runner.playerID;
                        }
                    }
                }

                var changeCount = reader.ReadByte();
                var changeList = new List<ChangeData>(changeCount);
                for (int i = 0; i < changeCount; i++)
                {
                    var outPlayerID = reader.ReadInt32();
                    var inPlayerID = reader.ReadInt32();

                    // The wire gives the outgoing id first, but ChangeData is built with the
                    // incoming id first.
                    changeList.Add(new ChangeData(inPlayerID, outPlayerID));
                }

                gameMgr.ChangePlayer(fieldType, changeList, prevRunners);

                // The client that controls the changed team, or runs it by AI, lifts the pause.
                if (team.isControl || team.isAI)
                {
                    Match.Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
                }
            }
            else if (next == (byte)ChangeNextType.NORMAL)
            {
                // If this client's team status compares at or below View, the players are simply
                // rebuilt and the change lists cleared, with no state change.
                if (gameMgr.homeTeam.isMyTeam && gameMgr.homeTeam.matchPlayerState <= MatchPlayerStatus.View
                    || gameMgr.awayTeam.isMyTeam && gameMgr.awayTeam.matchPlayerState <= MatchPlayerStatus.View)
                {
                    playerMgr.CreatePitcher();
                    playerMgr.CreateBatter();
                    playerMgr.CreateDefender();
                    gameMgr.defenseAIMgr.SetDefensePlayer();

                    attackTeam.changeList.Clear();
                    defenseTeam.changeList.Clear();

                    return;
                }

                // Both pause flags are cleared, then the same decision is made as in
                // Recv_E_MATCH_TEAM_ADJUST, entering ChangePlayer with a false second argument.
                gameInfo.isMyPause = false;
                gameInfo.isOtherPause = false;

                if ((gameMgr.homeTeam.changeList.Count > 0) || (gameMgr.awayTeam.changeList.Count > 0))
                {
                    gameMgr.SetGameState(StateType.ChangePlayer, false);
                }
                else if (team.isControl || team.isAI || gameMgr.curModuleType == PlayModuleType.Network)
                {
                    OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                }
            }
            else if (next != (byte)ChangeNextType.MENU_CLOSE)
            {
                // Any other next value except MENU_CLOSE lifts the pause from the controlling or
                // AI client. MENU_CLOSE does nothing.
                if (team.isControl || team.isAI)
                {
                    Match.Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
                }
            }
        }

        /// <summary>
        /// Starts an inning change. Wire order: batting order, half, inning, then hits, errors and
        /// walks for away and then for home (UInt16 each), then both scores as bytes.
        /// </summary>
        public void Recv_E_MATCH_INNING_CHANGE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE);

            byte battingOrder = reader.ReadByte();
            InningType inningType = (InningType)reader.ReadByte();
            int inning = reader.ReadByte();
            ushort awayHits = reader.ReadUInt16();
            ushort awayErrors = reader.ReadUInt16();
            ushort awayWalks = reader.ReadUInt16();
            ushort homeHits = reader.ReadUInt16();
            ushort homeErrors = reader.ReadUInt16();
            ushort homeWalks = reader.ReadUInt16();

            gameInfo.awayScore = reader.ReadByte();
            gameInfo.homeScore = reader.ReadByte();

            // The batting order goes to the team batting in the new half: away for Top, home
            // otherwise.
            if (inningType == InningType.Top)
            {
                gameMgr.awayTeam.SetBattingOrder(battingOrder);
            }
            else
            {

                gameMgr.homeTeam.SetBattingOrder(battingOrder);
            }

            // The state switches before the hit, walk and error records are written.
            gameMgr.SetGameState(StateType.ChangeInning);

            gameInfo.gameScore.awayRecord.SetHits(awayHits);
            gameInfo.gameScore.awayRecord.SetBalls(awayWalks);
            gameInfo.gameScore.awayRecord.SetErrors(awayErrors);
            gameInfo.gameScore.homeRecord.SetHits(homeHits);
            gameInfo.gameScore.homeRecord.SetBalls(homeWalks);
            gameInfo.gameScore.homeRecord.SetErrors(homeErrors);

        }

        /// <summary>
        /// Turns the server's totals into a run delta for the batting side, applies it, and credits
        /// the delta as RBIs to the current batter.
        /// </summary>
        public void Recv_E_MATCH_GAME_SCORE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE);
            byte awayScore = reader.ReadByte();
            byte homeScore = reader.ReadByte();

            int newScore = 0;
            // Only the attacking side's difference is applied. For example, in the Top half with a
            // local away score of 2 and a packet value of 4, the delta is 2.
            if (gameInfo.inningType == InningType.Top)
            {
                newScore = awayScore - gameInfo.awayScore;
            }
            else
            {
                newScore = homeScore - gameInfo.homeScore;
            }

            gameInfo.AddScore(newScore);

            GameRecorder.OnRunsBattedIn(attackTeam.curBatter, newScore);

            // After AddScore, the local totals should equal the packet. Any mismatch is only
            // logged.
            if (gameInfo.awayScore != awayScore)
            {
                Debug.LogError("diff away score");
            }

            if (gameInfo.homeScore != homeScore)
            {
                Debug.LogError("diff home score");
            }

            gameMgr.SetGameState(StateType.Score);
        }

        /// <summary>
        /// Sends the emoticon id and the side flag. Any client may send.
        /// </summary>
        public void OnSend_N_MATCH_EMOTICON(int emoticonID, bool isAttackTeam)
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_EMOTICON);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_EMOTICON);

            writer.Serialize(emoticonID);
            writer.Serialize(isAttackTeam);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Reads the id and side flag in send order and passes them to the interface.
        /// </summary>
        public void Recv_E_MATCH_EMOTICON(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_EMOTICON);
            int emoticonID = reader.ReadInt32();
            bool isAttackTeam = reader.ReadBoolean();

            gameInterface.OnShowEmoticon(emoticonID, isAttackTeam);
        }

        /// <summary>
        /// The defense client reports a fielding error by player id.
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_ERROR(int errorPlayerID)
        {
            if (!isDefenseControl)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR);
            writer.Serialize(errorPlayerID);

            writer.SendPacketAx();
        }

        /// <summary>
        /// The defense client sends its queued situations. An empty queue sends nothing. Each entry
        /// is the player id (Int32) followed by eight byte fields. A null entry stops before
        /// anything is sent.
        /// </summary>
        public void OnSend_N_MATCH_SITUATION()
        {
            if (!isDefenseControl)
            {
                return;
            }

            int countSituation = gameMgr.sendSituation.count;
            if (countSituation == 0)
            {
                return;
            }

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SITUATION);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SITUATION);
            writer.Serialize((byte)countSituation);

            for (int i = 0; i < countSituation; i++)
            {
                GameSituationInfo info = gameMgr.sendSituation[i];
                if (info == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return;
                }
                writer.Serialize(info.playerID);
                writer.Serialize((byte)info.inning);
                writer.Serialize((byte)info.inningType);
                writer.Serialize((byte)info.situation);
                writer.Serialize((byte)info.enchant);
                writer.Serialize((byte)info.position);
                writer.Serialize((byte)info.index);
                writer.Serialize((byte)info.overall);
                writer.Serialize((byte)info.extraValue);
            }

            writer.SendPacketAx();
        }

        /// <summary>
        /// Incoming entries start with a sequence Int32, which outgoing ones do not have. Each
        /// entry is recorded as it is read, and the whole list is sorted once at the end.
        /// </summary>
        public void Recv_E_MATCH_SITUATION(PacketRead reader)
        {
            byte count = reader.ReadByte();

            for (int i = 0; i < count; i++)
            {
                GameSituationInfo info = new GameSituationInfo();
                info.sequence = reader.ReadInt32();
                info.playerID = reader.ReadInt32();
                info.inning = reader.ReadByte();
                info.inningType = (InningType)reader.ReadByte();
                info.situation = (GameSituationType)reader.ReadByte();
                info.enchant = reader.ReadByte();
                info.position = (PlayerPosition)reader.ReadByte();
                info.index = reader.ReadByte();
                info.overall = reader.ReadByte();
                info.extraValue = reader.ReadByte();

                gameMgr.gameSituation.Happend(info);
                Debug.Log(info.ToString());
            }

            gameMgr.gameSituation.Sort();
        }

        /// <summary>
        /// The defense client sends a base tag: player, base and tag type, one byte each.
        /// </summary>
        public void OnSend_N_MATCH_TAG(E_PLAYER_POSITION tagPlayer, DEFENSE_ACTION_BASE tagBase, BASE_TAG_TYPE tagType)
        {
            if (!isDefenseControl)
            {
                return;
            }
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_TAG);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_TAG);
            writer.Serialize((byte)tagPlayer);
            writer.Serialize((byte)tagBase);
            writer.Serialize((byte)tagType);

            writer.SendPacketAx();
        }

        /// <summary>
        /// Reads the tag fields in send order and has the defense AI set up the tag.
        /// </summary>
        public void Recv_E_MATCH_TAG(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_TAG);

            E_PLAYER_POSITION tagPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            DEFENSE_ACTION_BASE tagBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
            BASE_TAG_TYPE tagType = (BASE_TAG_TYPE)reader.ReadByte();

            gameMgr.defenseAIMgr.Setup_BaseTag(tagPlayer, tagBase, tagType);
        }

        /// <summary>
        /// Stores the penalty byte on the interface. A value of 2 also switches the interface into
        /// view mode.
        /// </summary>
        public void Recv_E_BM_USER_OUT(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_BM_USER_OUT);

            byte panelty = reader.ReadByte();
            int leftMinutes = reader.ReadInt32();

            gameInterface.paneltyType = panelty;
            if (panelty == 2)
            {
                gameInterface.OnViewMode(true);
            }

        }
    }
}
