/*
 * Places debug runners on the bases. It clears all three bases, then activates the runners that
 * the chosen BaseRunnerState calls for. Each runner is given a batting-order slot counted back
 * from the current batter through CheckRunnerSlotIndex.
 */
using UnityEngine;
using Match;

public class cheat_runner : cheatBase
{
	public void ActiveRunner(BaseRunnerState state)
	{
		// Clearing every base first means each state only has to add runners.
		gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_1B, false, 0);
		gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_2B, false, 0);
		gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_3B, false, 0);
				
		switch (state) {
		case BaseRunnerState.None:
			break;
			
		case BaseRunnerState.Base1B:
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_1B, true, CheckRunnerSlotIndex (-1));
			break;
			
		case BaseRunnerState.Base2B:
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_2B, true, CheckRunnerSlotIndex (-1));
			break;
			
		case BaseRunnerState.Base3B:
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_3B, true, CheckRunnerSlotIndex (-1));
			break;
			
		case BaseRunnerState.Base1B2B:
			// The lead runner gets the slot furthest back. With batting order 4, the 2B runner
			// gets slot 2 and the 1B runner gets slot 3.
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_2B, true, CheckRunnerSlotIndex (-2));
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_1B, true, CheckRunnerSlotIndex (-1));
			break;
			
		case BaseRunnerState.Base2B3B:
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_3B, true, CheckRunnerSlotIndex (-2));
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_2B, true, CheckRunnerSlotIndex (-1));
			break;
			
		case BaseRunnerState.Base1B3B:
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_3B, true, CheckRunnerSlotIndex (-2));
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_1B, true, CheckRunnerSlotIndex (-1));
			break;
			
		case BaseRunnerState.BaseFull:
			// With the bases full and batting order 4, 3B, 2B and 1B get slots 1, 2 and 3.
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_3B, true, CheckRunnerSlotIndex (-3));
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_2B, true, CheckRunnerSlotIndex (-2));
			gameMgr.playerMgr.runnerMgr.ActiveRunner (E_PLAYER_POSITION.ePP_RUNNER_1B, true, CheckRunnerSlotIndex (-1));
			break;
		}
	}
	
	/// <summary>
	/// Counts back through a nine-slot batting order (0 to 8). Batting order 0 with nCheck = -2
	/// gives 9 + 0 - 2 = 7.
	/// </summary>
	public int CheckRunnerSlotIndex (int nCheck)
	{
		int nBattingOrder = gameMgr.attackTeam.curBattingOrder;
		// Wraps below zero. For example, order 1 with nCheck = -3 gives 9 + 1 - 3 = 7.
		if (nBattingOrder + nCheck < 0) {
			return (9 + nBattingOrder + nCheck);
		} else if (nBattingOrder + nCheck > 8) {
			return (nCheck - 1);
		} else {
			// Inside the range, the sum is used as is: order 5 with nCheck = -1 gives 4.
			return (nBattingOrder + nCheck);
		}
	}
}
