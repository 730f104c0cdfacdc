/*
 * Parent home-run machine whose child base machines look it up by path, read or set its useCoach
 * and isTurnAround flags, and call SetPosition.
 */
using UnityEngine;
public class PlayerBatterStateHR : PlayerStateMachineBase 
{
	public bool useCoach;
	public bool isTurnAround;

	public PlayerBatterStateHR ()
	{
		m_szHashPath	=	"ATTACKER.SITUATION.B_HR";
		m_nStateMachineHash	= Animator.StringToHash( m_szHashPath ); 
	}

  /// <summary>
  /// Resets rotation to identity and places the player on the given base.
  /// </summary>
  public void SetPosition(int nBase)
  {
    if (m_Player == null)
      return;

    m_Player.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);
    Vector3 _pos = Match.Utility.GetBasePos(nBase);
    m_Player.SetPosition(_pos, false);
  }
}
