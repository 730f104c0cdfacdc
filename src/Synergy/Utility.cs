/*
 * Checks player synergies against a roster's lineup, taken from CardManager. IsEnableAtLineup does
 * the core work: it counts lineup players who meet the synergy's condition and writes the count
 * and a usable flag onto the SynergyData. The roster, list and "apply" overloads all end there, so
 * applying a synergy means recomputing those flags. The PlayerInfo helpers set each info's
 * isLineup flag by matching player IDs against the lineup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Manage;

namespace Synergy
{
	public static class Utility
	{
		#region member properties

        /// <summary> roster manager </summary>
        public static RosterManager rosterMgr 
        {
            get { return Singleton<RosterManager>.Inst; } 
        }
        /// <summary> card manager </summary>
        public static CardManager cardMgr
        {
            get { return Singleton<CardManager>.Inst; }
        }

        #endregion
        #region usable methods

        /// <summary> 고유번호로 시너지 데이터 찾기 </summary>
        public static SynergyData FindSynergy(int uID)
        {
            // IDs of zero or less return null without a table lookup; callers pass the null on,
            // and the checks below turn it into false.
            return uID <= 0 ? null : PlayerSynergyTBL.GetData(uID);
        }

        /// <summary> 현재 보유하고 있는 시너지 목록 확인 </summary>
        public static List<SynergyData> GetApplySynergyList(int rosterNo)
        {
            // Returns the full synergy table, not just the usable ones. Each entry's playerCount
            // and usableSynergy are refreshed as a side effect. If the roster has no players, the
            // flags keep their old values.
            List<SynergyData> reslutList = PlayerSynergyTBL.GetDataList();

            if (null != reslutList && 0 < reslutList.Count)
            {
                List<PlayerBase> lstBase = cardMgr.GetRosterPlayers(rosterNo);

                foreach (var synergy in reslutList)
                {
                    if (null != lstBase && 0 < lstBase.Count)
                    {
                        IsEnableAtLineup(synergy, lstBase);
                    }
                }
            }
            return reslutList;
        }

        /// <summary> 시너지 사용처 리턴 </summary>
        public static bool IsEnableAtRoster(int uID, int rosterNo)
        {
            return IsEnableAtRoster(FindSynergy(uID), rosterNo);
        }

        /// <summary> 시도 하고자 하는 시너지의 사용 가능처 확인 </summary>
        public static bool IsEnableAtRoster(SynergyData synergy, int rosterNo)
        {
            // 현재 라인업 획득
            List<PlayerBase> lstPlayer = cardMgr.GetRosterPlayers(rosterNo);
            
            // is empty
            if (lstPlayer.Count <= 0)
            {
                // An empty roster is logged as an error and treated as not usable.
                Debug.LogErrorFormat("[TEAMDECK] lineup({0}) list error!", rosterNo.ToString());
                return false;
            }
            return IsEnableAtLineup(synergy, lstPlayer);
        }

        /// <summary> 시도 하고자 하는 시너지의 사용 가능처 확인 </summary>
        public static bool IsEnableAtPlayer(SynergyData synergy, PlayerBase player)
        {
            // A null synergy or player counts as satisfied; only a real player failing IsSatisfy
            // gives false.
            if (null != synergy && null != player)
            {
                if (false == synergy.IsSatisfy(player))
                    return false;
            }
            return true;
        }

        /// <summary> 씨너지 사용 가능유무 </summary>
        public static bool IsEnableAtLineup(SynergyData synergy, List<PlayerBase> playerList)
        {
            int cHit = 0;

            // playerList is not checked for null here; the callers pass lists they have already
            // checked.
            if (null != synergy)
            {
                foreach (var player in playerList)
                {
                    if (true == IsEnableAtPlayer(synergy, player))
                    {
                        cHit++;
                    }
                }
            }
            // A null synergy returns false without writing anything.
            if (null == synergy)
                return false;
            synergy.playerCount = cHit;
            // Usable when the number of matching players reaches lstCount. For example, lstCount 3
            // with 4 matching players is usable, and with 2 it is not.
            synergy.usableSynergy = synergy.lstCount <= cHit ? true : false;
            return synergy.usableSynergy;
        }
        #endregion
        #region possible mathods.

        /// <summary> 시너지 적용하기 </summary>
        public static bool ApplySynergy(int uID, int roster)
        {
            return ApplySynergy(FindSynergy(uID), roster);
        }

        /// <summary> 시너지 적용 체크 </summary>
        public static bool ApplySynergy(SynergyData synergy, int roster)
        {
            if (null == synergy)
            {
                return false;
            }
            // 현재 라인업 획득
            List<PlayerBase> lstPlayer = cardMgr.GetRosterPlayers(roster);

            // is empty
            if (lstPlayer.Count <= 0)
            {
                // Same empty-roster handling as IsEnableAtRoster.
                Debug.LogErrorFormat("[TEAMDECK] lineup({0}) list error!", roster.ToString());
                return false;
            }
            return ApplySynergy(synergy, lstPlayer);
        }

        /// <summary> 시너지 적용 체크 </summary>
        public static bool ApplySynergy(SynergyData synergy, List<PlayerBase> playerList)
        {
            if (null == synergy)
            {
                return false;
            }
            return IsEnableAtLineup(synergy, playerList);
        }

        #endregion
        #region PlayerInfo 

        /// <summary> 로스터 넘버로 lineup된 정보 갱신하기 </summary>
        public static bool ApplyPlayerInfoByRoster(List<PlayerInfo> lstInfo, int rosterNo)
        {
            List<PlayerBase> lstPlayer = cardMgr.GetRosterPlayers(rosterNo);

            if (lstPlayer.Count <= 0)
            {
                Debug.LogErrorFormat("[Synergy] lineup({0}) list error!", rosterNo.ToString());
                return false;
            }
            return ApplyPlayerInfoByLineup(lstInfo, lstPlayer);
        }

        /// <summary> 조건별 플레이어 정보에 적용하기 </summary>
        public static bool ApplyPlayerInfoByLineup(List<PlayerInfo> lstInfo, List<PlayerBase> playerList)
        {
            // False only for a null or empty info list. Otherwise true, even if no player is in
            // the lineup.
            if (null == lstInfo || lstInfo.Count <= 0)
            {
                return false;
            }
            foreach (var info in lstInfo)
            {
                ApplyPlayerInfoByLineup(info, playerList);
            }
            return true;
        }

        /// <summary> 셋팅조건에 맞게 info에 세팅하여 반환 </summary>
        public static bool ApplyPlayerInfoByLineup(PlayerInfo pInfo, List<PlayerBase> playerList)
        {
            if (null == pInfo)
                return false;

            // 기본 알리조건 세팅
            pInfo.isLineup = false;

            if (null != playerList && 0 < playerList.Count)
            {
                foreach (var player in playerList)
                {
                    // Players are matched by playerID, and the loop stops at the first match.
                    if (pInfo.playerID == player.playerID)
                    {
                        pInfo.isLineup = true;
                        break;
                    }
                }
            }
            return pInfo.isLineup;
        }
        #endregion
    }
}
