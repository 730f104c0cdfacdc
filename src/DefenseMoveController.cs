/*
 * Runs one scheduled move at a time for a player. Each SetMove variant builds a move object wired
 * to the controller's delegates. It then starts a coroutine that waits until the move's start time
 * on the defense manager clock and makes that move current. Update passes the manager clock to the
 * current move every frame, choosing the subclass Update by the move's type. Reset drops the move,
 * stops pending coroutines and disables the component. It also sets bHardReset, which every
 * SetMove clears, so a resuming coroutine installs nothing.
 */
using System.Collections;
using UnityEngine;

public class DefenseMoveController : MonoBehaviour
{
	private DefenseMove CurMove;

	public SetPosDelegate SetPos;

	public LookAtDelegate LookAt;

	public GetFrontDelegate GetFront;

	private bool bHardReset;

	private void Init()
	{
	}

	public void Reset()
	{
		CurMove = null;
		StopAllCoroutines();
		base.enabled = false;
		bHardReset = true;
	}

	public void SetMove(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
	{
		// A window ending before it starts is ignored. An equal start and end is accepted and
		// snaps straight to the end position.
		if (!(EndTime < StartTime))
		{
			bHardReset = false;
			float curTime = Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.CurTime;
			DefenseMove defenseMove = new DefenseMove();
			defenseMove.SetPos = SetPos;
			defenseMove.Setup(StartTime, EndTime, startPos, endPos);
			// A start time at or before the current clock installs the move at once. Pending moves
			// are not cancelled by later calls, so whichever coroutine resumes last becomes the
			// current move.
			StartCoroutine(MoveFunction(defenseMove, StartTime - curTime));
		}
	}

	public void SetMove(float Speed, float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, float AccelTime)
	{
		if (!(EndTime < StartTime))
		{
			bHardReset = false;
			float curTime = Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.CurTime;
			DefenseMoveAccel defenseMoveAccel = new DefenseMoveAccel();
			defenseMoveAccel.SetPos = SetPos;
			defenseMoveAccel.Setup(Speed, StartTime, EndTime, startPos, endPos, AccelTime);
			StartCoroutine(MoveFunction(defenseMoveAccel, StartTime - curTime));
		}
	}

	public void SetMoveCurve(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
	{
		if (!(EndTime < StartTime))
		{
			bHardReset = false;
			float curTime = Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.CurTime;
			DefenseMoveCurve defenseMoveCurve = new DefenseMoveCurve();
			defenseMoveCurve.SetPos = SetPos;
			defenseMoveCurve.LookAt = LookAt;
			defenseMoveCurve.GetFront = GetFront;
			defenseMoveCurve.Setup(StartTime, EndTime, startPos, endPos);
			StartCoroutine(MoveFunction(defenseMoveCurve, StartTime - curTime));
		}
	}

	private IEnumerator MoveFunction(DefenseMove move, float delayTime)
	{
		if (delayTime > 0f)
		{
			yield return new WaitForSeconds(delayTime);
		}
		if (!bHardReset)
		{
			CurMove = null;
			// Re-enables the component so Update runs again after a Reset disabled it.
			base.enabled = true;
			CurMove = move;
		}
	}

	private void Update()
	{
		float curTime = Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.CurTime;
		if (CurMove != null)
		{
			base.enabled = true;
			// Type 1 uses the base Update and type 2 the acceleration Update; type 3 is cast to
			// DefenseMoveCurve. Any other type is skipped. A finished move stays current, and its
			// End guard keeps it from setting the position again.
			switch (CurMove.type)
			{
			case 1:
				CurMove.Update(curTime);
				break;
			case 2:
			{
				DefenseMoveAccel defenseMoveAccel = CurMove as DefenseMoveAccel;
				defenseMoveAccel.Update(curTime);
				break;
			}
			case 3:
			{
				DefenseMoveCurve defenseMoveCurve = CurMove as DefenseMoveCurve;
				defenseMoveCurve.Update(curTime);
				break;
			}
			}
		}
	}
}
