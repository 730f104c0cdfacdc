using UnityEngine;

public class PlayerAnimatorParameterManager
{
	/// <summary>
	/// Every method dereferences this without a null check, so the constructor must receive a live
	/// Animator.
	/// </summary>
	Animator m_Animator;
	
	public PlayerAnimatorParameterManager(Animator animator)
	{
		m_Animator =animator;
	}
	
	#region property
	public Animator animator{
		get{
			return m_Animator;	
		}
	}
	#endregion
	
	#region animator parameter 관리
	/// <summary>
	/// 현재 저장되어 있는 파라미터 Int값을 얻는다.
	/// </summary>
	public int GetParameterINT(string szParameter)
	{
		return m_Animator.GetInteger(szParameter);	
	}
	
	/// <summary>
	/// 현재 저장되어 있는 파라미터 Float값을 얻는다.
	/// </summary>
	public float GetParameterFLOAT(string szParameter)
	{
		return m_Animator.GetFloat(szParameter);		
	}
	
	/// <summary>
	/// 현재 저장되어 있는 파라미터 Bool값을 얻는다.
	/// </summary>
	public bool GetParameterBOOL(string szParameter)
	{
		return m_Animator.GetBool(szParameter);		
	}

	/// <summary>
	/// 애니메이터 파라미터 중, Bool 형을 set하는 메서드
	/// </summary>
	public void SetParameterBOOL(string szParameter, int nValue = -1)
	{
		// Writes are dropped while the animator is inactive or disabled, so a value set then is
		// lost, not queued.
		if(m_Animator.isActiveAndEnabled)
		{
			// Only 1 sets true; the default -1, 0 and any other value set false.
			m_Animator.SetBool(szParameter, nValue == 1 ? true : false);
		}
	}
	
	/// <summary>
	/// 애니메이터 파라미터 중, Float 형을 set하는 메서드
	/// </summary>
	public void SetParameterFLOAT(string szParameter, float fValue = -1)
	{
		if(m_Animator.isActiveAndEnabled)
		{
			m_Animator.SetFloat(szParameter, fValue);
		}
	}
	
	/// <summary>
	/// 애니메이터 파라미터 중, Bool 형을 bool 값으로 set하는 메서드
	/// </summary>
	public void SetParameterBOOL(string szParameter, bool bValue)
	{
		SetParameterBOOL(szParameter, bValue ? 1 : 0);
	}

	/// <summary>
	/// 애니메이터 파라미터 중, Integer 형을 set하는 메서드. bOnlyActive 가 false 면 꺼져 있는 애니메이터에도 넣어 둔다.
	/// </summary>
	public void SetParameterINT(string szParameter, int nValue, bool bOnlyActive)
	{
		if(bOnlyActive == false || m_Animator.isActiveAndEnabled)
		{
			m_Animator.SetInteger(szParameter, nValue);
		}
	}

	/// <summary>
	/// 애니메이터 파라미터 중, Integer 형을 set하는 메서드
	/// </summary>
	public void SetParameterINT(string szParameter, int nValue= -1)
	{
		if(m_Animator.isActiveAndEnabled)
		{
			m_Animator.SetInteger(szParameter, nValue);
		}
	}
	
	/// <summary>
	/// 애니메이터 파라미터 중, Trigger 형을 set하는 메서드
	/// </summary>
	public void SetParameterTRIGGER(string szParameter, bool ResetOtherTrigger = false, int nType = 0)
	{
		// Any nType other than 0, 1 or 3 clears nothing.
		if(ResetOtherTrigger == true)
		{
			// 수비캐릭터 무브 모션 Trigger 리셋
			switch(nType)
			{
			case 0: 
				DefenderResetAllTRIGGER();
				break;
			case 1:
				RunnerResetAllTrigger();
				break;
				
			case 3:
				DefenderResetAllTRIGGER();
				RunnerResetAllTrigger();			
				break;
			}
		}

		// The reset runs before the set, so a fired trigger that is also in the cleared range
		// still ends up set.
		if(m_Animator.isActiveAndEnabled)
		{
			m_Animator.SetTrigger(szParameter);
		}
	}

	public void ResetParameterTRIGGER(string szParameter)
	{
		if(m_Animator.isActiveAndEnabled)
		{
			m_Animator.ResetTrigger(szParameter);
		}
	}
	
	// 수비캐릭터 무브 모션 Trigger 리셋 함수
	public void DefenderResetAllTRIGGER()
	{
		ResetParameterTRIGGER("tSituationP");
		ResetParameterTRIGGER("tSituationC");
		ResetParameterTRIGGER("tSituationD");
		
		// Walks enum values from Wait up to 23 and skips StartThrow, so that trigger survives the
		// reset.
		for(int i = (int)E_DEF_ANIMATOR_TRIGGER.Wait; i < 24; ++i)
		{
			if (i == (int)E_DEF_ANIMATOR_TRIGGER.StartThrow)
				continue;
			
			// ToString() must match the animator parameter name exactly.
			ResetParameterTRIGGER(((E_DEF_ANIMATOR_TRIGGER)i).ToString());
		}
	}
	
	// 주자 무브 모션 Trigger 리셋 함수
	public void RunnerResetAllTrigger()
	{
		// Covers values from tTurn up to 24, each name used as a trigger.
		for(int i = (int)E_PARAMETER_ATTACKER.tTurn; i < 25; ++i)
		{
			ResetParameterTRIGGER(((E_PARAMETER_ATTACKER)i).ToString());
		}
	}
	
	#endregion
}
