/*
 * Runs a once-per-second coroutine that asks Packet.IsDisorder whether locks have been held longer
 * than normalTime. When they have, it logs the locked types, clears the plain and AX lock lists
 * and calls the registered callback. Active attaches and configures the component, and pausing the
 * app suspends the checks.
 */
using System.Collections;
using UnityEngine;

//------------------------------------------------------------------------------
// 잠긴 packet이 일정 시간 이상 풀리지 않는지 감시하는 컴포넌트.
//------------------------------------------------------------------------------
public class PacketChecker : MonoBehaviour
{
	public delegate void dgOnDisorder();

	private dgOnDisorder	onDisorder;
	private float			normalTime;
	private bool			pauseState;

	void Awake()
	{
		StartCoroutine(Doing());
	}

	IEnumerator Doing()
	{
		while (true)
		{
			Checking();
			yield return new WaitForSeconds(1f);
		}
	}

	void Checking()
	{
		if (pauseState)
			return;

		if (Packet.IsDisorder(normalTime))
		{
			Debug.LogError("~~~~~~~~~~~~ Network packet disorder ~~~~~~~~~~~~");
			UnlockAll();
			if (onDisorder != null)
				onDisorder();
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// On resume the lock timer restarts, so time spent paused never counts toward a disorder.
		pauseState = pauseStatus;
		if (pauseStatus == false)
			Packet.RefreshLockTime();
	}

	public static PacketChecker Active(GameObject go, float _normalTime, dgOnDisorder _onDisorder)
	{
		PacketChecker checker = go.GetComponent<PacketChecker>();
		if (checker == null)
			checker = go.AddComponent<PacketChecker>();

		if (checker != null)
		{
			checker.onDisorder = _onDisorder;
			checker.normalTime = _normalTime;
		}

		return checker;
	}

	public static void Refresh(float _normalTime)
	{
		// Updates only the first active PacketChecker found; with none in the scene the call does
		// nothing.
		PacketChecker checker = Object.FindObjectOfType<PacketChecker>();
		if (checker != null)
			checker.normalTime = _normalTime;
	}

	public static void UnlockAll()
	{
		Packet.LogLockedPacket();
		Packet.UnlockAll();
		Packet.UnlockAllAX();
	}
}
