using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 수비수 한 명의 동작 상태 표시 (달리는 중, 포구 모션 중, 송구 중...). 애니메이션 상태와 AI 가 함께 읽고 쓴다.
/// 설정하지 않은 값은 false.
/// </summary>
public class DefenseValueContainer : MonoBehaviour
{
	Dictionary<DefenseValueType, bool> m_Values = new Dictionary<DefenseValueType, bool>();

	public void SetValue(DefenseValueType type, bool value)
	{
		m_Values[type] = value;
	}

	public bool GetValue(DefenseValueType type)
	{
		bool value;
		return m_Values.TryGetValue(type, out value) && value;
	}

	public void Reset()
	{
		m_Values.Clear();
	}
}
