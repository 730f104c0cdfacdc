using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 경기장의 연출 이펙트 : 종류마다 하나씩, 리소스에서 만든 이펙트를 켜고 일정 시간 뒤 끈다.
/// 같은 종류를 다시 틀면 이전 것을 지우고 새로 튼다.
/// </summary>
public class EffectManager : MonoBehaviour
{
	// 이펙트 하나가 살아 있는 시간 (초)
	const float EFFECT_LIFE_TIME = 3.0f;
	// 착지점 이펙트 리소스
	const string COLLISION_TARGET_PATH = "Effect/CollisionTarget";

	GameObject[] effects = new GameObject[(int)EffectType.Max];

	public void Initialize()
	{
		Destroy();
	}

	public void Destroy()
	{
		for (int i = 0; i < effects.Length; i++)
		{
			if (effects[i] != null)
				Object.Destroy(effects[i]);
			effects[i] = null;
		}
	}

	/// <summary>
	/// path 의 이펙트를 이 오브젝트 아래에서 튼다.
	/// </summary>
	public void PlayEffect(EffectType type, string path)
	{
		GameObject go = Make(type, path);
		if (go != null)
			go.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// 종류의 이펙트를 월드 위치 pos 에서 튼다.
	/// </summary>
	public void PlayEffectByPos(EffectType type, Vector3 pos)
	{
		GameObject go = Make(type, COLLISION_TARGET_PATH);
		if (go != null)
			go.transform.position = pos;
	}

	GameObject Make(EffectType type, string path)
	{
		if (type < 0 || type >= EffectType.Max || string.IsNullOrEmpty(path))
			return null;

		GameObject prefab = Resources.Load(path) as GameObject;
		if (prefab == null)
		{
			Debug.LogWarningFormat("[Effect] {0} not found : {1}", type, path);
			return null;
		}

		if (effects[(int)type] != null)
			Object.Destroy(effects[(int)type]);

		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = transform;
		effects[(int)type] = go;
		Object.Destroy(go, EFFECT_LIFE_TIME);
		return go;
	}
}
