/*
 * Keeps a knockout bracket of home-run derby matches in one flat list, each entry keyed by round
 * number and play index. AddRound builds the bracket, SetPlayer(HRDerbyPlayer) fills round 1, and
 * RoundFinish closes a round and seeds the next round from its winners. A later round's entries
 * point back to earlier entries through awayIndex and homeIndex, which are matched against the
 * previous round's playIndex. Lookups scan the list from the start and return the first entry that
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	/************************************************************
	 * Homerun Derby - Rounds
	 ***********************************************************/
	public class HRDerbyRounds
	{
		public HRDerbyRounds(int noMaxRound)
		{
			// Reserves room for a whole bracket: noMaxRound = 3 gives (1 << 3) - 1 = 7 entries,
			// which is 4 + 2 + 1.
			int maxCount = (1 << noMaxRound) - 1;

			this.noMaxRound = noMaxRound;
			this.rounds = new List<HRDerbyRound>(maxCount);
		}

		// 최대 라운드 수
		public int noMaxRound { get; private set; }
		// 라운드
		public List<HRDerbyRound> rounds { get; private set; }
		/************************************************************
		 * Add
		 ***********************************************************/
		public HRDerbyRound AddRound(int noRound, int pIndex, int aIndex, int hIndex)
		{
			// A duplicate (noRound, pIndex) pair is logged, the editor is paused with Debug.Break,
			// and the existing entry is returned without adding a second one.
			HRDerbyRound round = GetRound(noRound, pIndex);
			if (round != null) {
				Debug.LogErrorFormat("Round({0},{1}) : round is exists", noRound, pIndex);
				Debug.Break();
			} else {
				rounds.Add(round = new HRDerbyRound(noRound, pIndex, aIndex, hIndex));
			}
			return round;
		}
		/************************************************************
		 * Get
		 ***********************************************************/
		public HRDerbyRound GetRound(int noRound, int pIndex)
		{
			HRDerbyRound finder = null;
			// Returns the first entry matching both keys, or null when there is none.
			for (int i=0; i<rounds.Count; i++) {
				finder = rounds[i];
				if (finder.noRound == noRound && finder.playIndex == pIndex)
					return finder;
			}
			return null;
		}
		// 값에 의한 라운드 구하기
		public HRDerbyRound FindRound(int noRound, int noAwayPlayer, int noHomePlayer)
		{
			HRDerbyRound finder = null;
			for (int i=0; i<rounds.Count; i++) {
				finder = rounds[i];
				// Entries whose isValid is false are skipped before their players' numbers are
				// compared.
				if (finder.isValid && finder.noRound == noRound 
					&& finder.awayPlayer.number == noAwayPlayer
					&& finder.homePlayer.number == noHomePlayer)	
					return finder;
			}
			return null;
		}
		public List<HRDerbyRound> GetRounds(int noRound, bool isSkipUserCtrl = false)
		{			
			// Only an initial capacity: noMaxRound = 3 reserves 1 << 2 = 4 slots, and the list
			// grows if more entries match.
			List<HRDerbyRound> list = new List<HRDerbyRound>(1 << (noMaxRound - 1));

			HRDerbyRound round = null;
			for (int i=0; i<rounds.Count; i++) {
				round = rounds[i];
				if (round.noRound == noRound) {
					if (isSkipUserCtrl && round.isUserCtrl)
						continue;
					list.Add(round);
				}
			}
			return list;
		}
		// 플레이어에 따른 라운드에 세팅 홈런 더비 시작 라운드에만 사용한다.
		public bool SetPlayer(HRDerbyPlayer player)
		{
			HRDerbyRound round = null;
			for (int i=0; i<rounds.Count; i++) {
				round = rounds[i];
				// Only round 1 is searched. The away side is tried before the home side, and only
				// the first entry whose index equals player.number gets the player.
				if (round.noRound == 1)
				{
					if (round.awayIndex == player.number)
					{
						round.SetAwayPlayer(player);
						return true;
					}
					else if (round.homeIndex == player.number)
					{
						round.SetHomePlayer(player);
						return true;
					}
				}
			}
			return false;
		}
		// 라운드에 라운드 승자를 세팅한다.
		public bool SetPlayer(HRDerbyRound prev_round)
		{
			// With no winner yet, nothing is placed and false is returned.
			HRDerbyPlayerEx player = prev_round.GetWinner();
			if (player == null) 
				return false;

			HRDerbyRound round = null;
			for (int i=0; i<rounds.Count; i++) {
				round = rounds[i];
				if (round.noRound == prev_round.noRound + 1)
				{
					// The next-round entry whose awayIndex or homeIndex equals
					// prev_round.playIndex takes the winner on that side.
					if (round.awayIndex == prev_round.playIndex)
					{
						round.SetAwayPlayer(player.player);
						return true;
					}
					else if (round.homeIndex == prev_round.playIndex)
					{
						round.SetHomePlayer(player.player);
						return true;
					}
				}
			}
			return false;
		}
		/************************************************************
		 * Status
		 ***********************************************************/
		// 해당 라운드 종료
		public bool IsRoundEnd(int noRound)
		{
			HRDerbyRound round = null;
			for (int i=0; i<rounds.Count; i++) {
				round = rounds[i];
				// Also returns true when no entry has this round number, because the loop then
				// never returns false.
				if (round.noRound == noRound && round.isResult == false)
					return false;
			}
			return true;
		}
		/************************************************************
		 * Events
		 ***********************************************************/
		// 라운드 종료
		public bool RoundFinish(int noRound)
		{
			HRDerbyRound round = null;
			for (int i=0; i<rounds.Count; i++) {
				round = rounds[i];
				// The && short-circuits, so OnResult runs only for this round's entries. The first
				// false stops the loop, which leaves later entries unprocessed and the next round
				// unseeded.
				if (round.noRound == noRound && round.OnResult() == false)
					return false;
			}
			// 다음 라운드 선수들을 세팅한다.
			int noNextRound = noRound + 1;
			// After the last round there is nothing to seed. For example, with noMaxRound = 3,
			// finishing round 3 goes straight to returning true.
			if (noNextRound <= noMaxRound)
			{
				for (int i=0; i<rounds.Count; i++) {
					round = rounds[i];
					if (round.noRound == noNextRound)
					{
						// Each side takes the winner of the finished round's entry whose playIndex
						// equals that side's index. If a lookup fails, the setter gets null, and
						// the method returns false at the first next-round entry left with isValid
						// false.
						round.SetAwayPlayer(GetRoundWinner(noRound, round.awayIndex));
						round.SetHomePlayer(GetRoundWinner(noRound, round.homeIndex));
						if (!round.isValid)
							return false;
					}
				}
			}
			return true;
		}
		// 라운드 승자
		private HRDerbyPlayer GetRoundWinner(int noRound, int pIndex)
		{
			// Logs and returns null when the entry is missing or has no winner, so callers must
			// expect null.
			HRDerbyRound round = GetRound(noRound, pIndex);
			if (round == null) {
				Debug.LogErrorFormat("Round({0},{1}) : round find failed!", noRound, pIndex);
				return null;
			}
			HRDerbyPlayerEx pex = round.GetWinner();
			if (pex == null) {
				Debug.LogErrorFormat("Round({0},{1}) : round winner error!", noRound, pIndex);
				return null;
			}
			return pex.player;
		}
	}
}
