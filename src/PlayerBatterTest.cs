/*
 * PlaySituation resets the batter player, if one exists, and asks the runner manager to apply
 * situation 0, detail 0 for that player's role.
 */
using UnityEngine;

using Match;

public class PlayerBatterTest : MonoBehaviour 
{
	public bool bSituation;
	public int nSituationType;
	public int nSituationDetailType;

	public void PlaySituation()
	{
		Player player = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
		if(player != null)
		{
			player.Reset();
			Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.SetSituation(player.playerRole, 0, 0, false);
		}
	}
}
