using UnityEngine;

/// <summary>
/// 정해 준 시간이 지나면 붙은 오브젝트를 끈다 (잠깐 보이는 이모티콘 같은 것).
/// </summary>
public class InactiveTimer : MonoBehaviour
{
	float remainTime;

	/// <summary>
	/// go 를 time 초 뒤에 끈다. 다시 부르면 남은 시간을 새로 잡는다.
	/// </summary>
	public static void SetTime(GameObject go, float time)
	{
		if (go == null)
			return;
		InactiveTimer timer = go.GetComponent<InactiveTimer>();
		if (timer == null)
			timer = go.AddComponent<InactiveTimer>();
		timer.remainTime = time;
		timer.enabled = true;
	}

	void Update()
	{
		remainTime -= Time.deltaTime;
		if (remainTime <= 0.0f)
		{
			enabled = false;
			gameObject.SetActive(false);
		}
	}
}
