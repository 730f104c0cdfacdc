/*
 * On entering the first-base home-run machine, finds the parent home-run machine, flags a
 * turnaround when the runs scored tie or take the lead, places the player at first base, switches
 * the camera and picks a detail motion at random.
 */
using UnityEngine;

public class PlayerBatterStateHR1B : PlayerStateMachineBase
{
	public PlayerBatterStateHR1B()
	{
		m_szHashPath = "ATTACKER.SITUATION.B_HR.1B";
		m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

		AddHash("HR_1B_NORMAL_1", true);
		AddHash("HR_1B_NORMAL_2", true);
		AddHash("HR_1B_WITH_COACH", true);
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if (m_Player == null)
			return;

    PlayerBatterStateHR _parentsMachine = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
		if (null == _parentsMachine)
		{
			return;
		}

    int myScore = m_Player.isHomeTeam ? Match.Instance.gameMgr.gameInfo.homeScore : Match.Instance.gameMgr.gameInfo.awayScore;
    int enemyScore = m_Player.isHomeTeam ? Match.Instance.gameMgr.gameInfo.awayScore : Match.Instance.gameMgr.gameInfo.homeScore;
    // Runners on base plus the batter are the runs this home run brings in.
    int runnerCount = Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount + 1;
    // 동점포, 역전포 가능
    if ((myScore <= enemyScore) && ((myScore + runnerCount) > enemyScore))
    {
      // Example: trailing 2 to 4 with two runners on gives 2 <= 4 and 2 + 3 > 4, so the flag is
      // set; HR3B and HRHB read it.
      _parentsMachine.isTurnAround = true;
    }

    _parentsMachine.SetPosition(1);
    Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base1, false);

    {
      int _nType =0;
      // Detail 1 or 2 at even odds, written to the attacker's detail-type parameter.
      _nType = Match.Utility.CheckRandomPer100(50) ? 1 : 2;

      m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), _nType, false);
    }
  }
}
