using UnityEngine;

/// <summary>
/// 선수 AI 의 바탕 : 어떤 선수를 움직이는지와 그 선수의 기준 위치, 목표 위치, 타이머.
/// 수비(DefenseAI)와 공격(PlayerAIAttack)이 이어받아 매 프레임 Update 로 판단한다.
/// </summary>
public class PlayerAI
{
	public Match.Player m_Player;

	// 플레이 시작 때의 위치 (수비 위치, 주자가 선 베이스)
	protected Vector3 m_vOrigPos = Vector3.zero;

	// 지금 가려는 위치
	protected Vector3 m_TargetPos = Vector3.zero;

	protected CustomTimer m_Timer = new CustomTimer();

	public virtual void Init(Match.Player player)
	{
		m_Player = player;
		m_Timer.Active = false;
		if (player != null)
		{
			m_vOrigPos = player.GetPosition();
			m_TargetPos = m_vOrigPos;
		}
	}

	public virtual void Update()
	{
	}
}
