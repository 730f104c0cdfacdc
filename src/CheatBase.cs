/*
 * Base class for the debug components: it keeps the owning CheatManager and reads the current
 * match's manager and info through Match.Instance.
 */
using UnityEngine;

public class cheatBase : MonoBehaviour
{
	protected CheatManager vr;

	public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	public Match.GameInfo gameInfo	{ get { return gameMgr.gameInfo; } }

	public virtual void Initialize (CheatManager _mgr)
	{
		vr = _mgr;
	}
};
