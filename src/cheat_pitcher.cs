/*
 * Holds pitching debug settings and swaps players for AI-controlled teams through the game's
 * change manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public class cheat_pitcher : cheatBase
{
	public int			pitchID;

	public bool			pitchReleaseAccept;
	public PitchRelease	pitchRelease = PitchRelease.Normal;

	public BaseType		holdBase = BaseType.Max;
	
	public float		aimPow = 0.5f;
	
	//Methods
	public void ChangePitcher (int nIndex)
	{

		if (gameMgr.defenseTeam.isAI)
		{
			int nPitchIndex = nIndex;
				
				// -1 means no pitcher change. Any other value must be a valid index into
				// defenseTeam.pitchers.
				if (nPitchIndex != -1)
				{
					gameMgr.changeMgr.Start(false);
					gameMgr.changeMgr.Change(gameMgr.defenseTeam.pitchers[nPitchIndex].playerID, gameMgr.defenseTeam.pitcher.playerID); 

			
					List<ChangeData> changeDatas = null;
					bool bResult = gameMgr.changeMgr.ChangeComplete(out changeDatas);
					// A failed change returns from the whole method, so the batter check below is
					// skipped too.
					if (!bResult) return;

					// Outside network games, the change is sent through GameKeeper, flagged by
					// whether the changing team is away, and the game is paused.
					if (!gameMgr.isNetworkGame) {
						GameKeeper.OnSend_INGAME_PLAYER_CHANGE (gameMgr.awayTeam == gameMgr.defenseTeam, changeDatas);
						gameMgr.SetGameState(StateType.Pause);
					}

				}
		}


		if (gameMgr.attackTeam.isAI)
		{
			// The batter index comes from the AI check, not from nIndex. -1 means no change.
			int index = gameMgr.aiPlayerFunc.CheckBatterChange();			
			if (index != -1)
			{

				gameMgr.changeMgr.Start(true);
				gameMgr.changeMgr.Change(gameMgr.attackTeam.batters[index].playerID, gameMgr.attackTeam.curBatter.playerID); 

				List<ChangeData> changeDatas = null;
				bool bResult = gameMgr.changeMgr.ChangeComplete(out changeDatas);
				if (!bResult) return;

				if (!gameMgr.isNetworkGame) {
					GameKeeper.OnSend_INGAME_PLAYER_CHANGE (gameMgr.awayTeam == gameMgr.attackTeam, changeDatas);
					gameMgr.SetGameState(StateType.Pause);
				}
			}
		}
	}
}
