/*
 * Holds a substitution screen's current pick: one outgoing and one incoming PlayerChangeData from
 * the shared MatchChangeManager. SelectPlayer routes each tap to the out or in slot, with
 * different rules for the user's team batting or fielding, and JudgeState turns the pair into a
 * ChangingStep. Init must run first so the manager has started and mainPlayers is filled. The
 * default pick is mainPlayers[3] when batting and mainPlayers[0] when fielding. Reset clears both
 * slots and the manager, while ChangeReset resets the manager and puts the default back.
 */
using UnityEngine;
using System;
using Match;

namespace MatchPlayerChange
{
    [Serializable]
    public class CacheData
    {
        public PlayerChangeData outPlayerData { get; private set; }
        public Player outPlayer { get { return outPlayerData != null ? outPlayerData.player : null; } }
        public PlayerChangeData inPlayerData { get; private set; }
        public Player inPlayer { get { return inPlayerData != null ? inPlayerData.player : null; } }

        public bool isChangable
        {
            get
            {
                return outPlayer != null && inPlayer != null;
            }
        }

        public GameManager gameMgr { get { return Instance.gameMgr; } }
        public MatchChangeManager changeMgr { get { return gameMgr.changeMgr; } }

        public Team myTeam
        {
            get
            {
                // Whichever of the attacking or defending team is marked as the user's team is
                // returned.
                return gameMgr.attackTeam.isMyTeam ? gameMgr.attackTeam : gameMgr.defenseTeam;
            }
        }

        public bool isOffenceTeam
        {
            get
            {
                return gameMgr.attackTeam.isMyTeam;
            }
        }

        public bool isImpossibleChange
        {
            get
            {
                // True only when the outgoing player is a pitcher whose main position is P, SP, RP
                // or CP and who has recorded zero outs. A starter in the SP slot outside the first
                // inning returns false before that check. For example, a reliever with 0 outs
                // gives true, and an SP in inning 3 gives false.
                if (outPlayer != null)
                {
                    if (this.gameMgr.gameInfo.inning != 1 && outPlayer.position == PlayerPosition.SP)
                        return false;
                    if (outPlayer.isPitcher)
                    {
                        if (outPlayer.playerBase.mainPosition == PlayerPosition.P || outPlayer.playerBase.mainPosition == PlayerPosition.SP || outPlayer.playerBase.mainPosition == PlayerPosition.RP || outPlayer.playerBase.mainPosition == PlayerPosition.CP)
                        {
                            if (outPlayer.recorder.pitcherRecord.record[(int)PitcherRecordType.OUT] == 0)
                            {
                                return true;
                            }
                        }
                    }

                }
                return false;
            }
        }

        public void Init()
        {
            changeMgr.Start(isOffenceTeam);

            SelectPlayer(isOffenceTeam ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0]);
        }

        public void Reset()
        {
            outPlayerData = null;
            inPlayerData = null;

            changeMgr.Clear();
        }

        public void ChangeReset()
        {
            changeMgr.Reset();

            ResetPlayer();
        }

        public void ResetPlayer()
        {
            outPlayerData = null;
            inPlayerData = null;

            SelectPlayer(isOffenceTeam ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0]);
        }

        public void SelectPlayer(PlayerChangeData _player)
        {
            if (outPlayer == null)
            {
                // With no outgoing player yet, a bench player fills the in slot and a lineup
                // player fills the out slot.
                if (_player.lineupData.IsSubPosition())
                {
                    inPlayerData = _player;
                }
                else
                {
                    outPlayerData = _player;
                }
            }
            else if (isOffenceTeam)
            {
                // 공격팀의 경우 (타자, 대수비) vs (대타)
                if (_player.lineupData.IsSubPosition())
                {
                    // Tapping the bench player already chosen deselects it, and tapping another
                    // bench player replaces it. A tapped lineup player always becomes the outgoing
                    // player.
                    if (inPlayer != null && inPlayer.playerID == _player.playerID)
                    {
                        inPlayerData = null;
                    }
                    else
                    {
                        inPlayerData = _player;
                    }
                }
                else if (outPlayer != null && outPlayer.playerID == _player.playerID)
                {
                    outPlayerData = _player;
                }
                else
                {
                    outPlayerData = _player;
                }
            }
            else
            {
                // 수비팀의 경우 투수 vs (구원, 대타)
                if (outPlayer.playerID == _player.playerID)
                {
                    // 투수 교체 리스트 에서 다른 선수 선택시 투수->대타 설정 방지
                    if (inPlayer == null || !inPlayer.lineupData.IsSubPosition())
                    {
                        outPlayerData = inPlayerData;
                        inPlayerData = null;
                    }
                }
                else if (inPlayer == null)
                {
                    if (_player.lineupData.IsSubPosition())
                    {
                        inPlayerData = _player;
                    }
                    else if (outPlayer.lineupData.IsPitcherPosition() != _player.player.lineupData.IsPitcherPosition())
                    {
                        outPlayerData = _player;
                        inPlayerData = null;
                    }
                    else
                    {
                        inPlayerData = _player;
                    }
                }
                else
                {
                    // Tapping the incoming player again deselects it.
                    if (inPlayer.playerID == _player.playerID)
                    {
                        inPlayerData = null;
                    }
                    else
                    {
                        if (!_player.lineupData.IsSubPosition() && outPlayer.lineupData.IsPitcherPosition() != _player.player.lineupData.IsPitcherPosition())
                        {
                            outPlayerData = _player;
                            inPlayerData = null;
                        }
                        else
                        {
                            inPlayerData = _player;
                        }
                    }
                }
            }

            // When both slots end up empty, the default outgoing player is restored, so a pick
            // always leaves someone selected.
            if (outPlayer == null && inPlayer == null)
            {
                outPlayerData = isOffenceTeam ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0];
            }
        }

        public ChangingStep JudgeState()
        {
            if (outPlayer != null)
            {
                // Both set gives Changeable, only out gives MainSelect, only in gives SubSelect
                // and neither gives None.
                return (inPlayer == null) ? ChangingStep.MainSelect : ChangingStep.Changeable;
            }

            return (inPlayer == null) ? ChangingStep.None : ChangingStep.SubSelect;
        }
    }
}
