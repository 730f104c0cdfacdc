/*
 * Fires named animator triggers through the TriggerMotion delegate after an optional delay. Each
 * request runs on its own coroutine, so several can be pending at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefenseMotionController : MonoBehaviour
{
	public MotionTriggerDelegate TriggerMotion;

	private void Init()
	{
	}

	public void Reset()
	{
		// Stops every pending delayed motion trigger started on this component.
		StopAllCoroutines();
	}

	public void ReserveMotionTrigger(float delayTime, string TriggerName, Dictionary<string, int> parameterSet = null)
	{
		base.StartCoroutine(MotionTriggerFunc(delayTime, TriggerName));
	}

	private IEnumerator MotionTriggerFunc(float delayTime, string TriggerName)
	{
		// With no positive delay, TriggerMotion runs inside the StartCoroutine call itself, before
		// ReserveMotionTrigger returns.
		if (delayTime > 0f)
		{
			yield return new WaitForSeconds(delayTime);
		}
		TriggerMotion(TriggerName);
	}

	private void Update()
	{
	}
}
