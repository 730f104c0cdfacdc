using UnityEngine;
using Match;

/// <summary>
/// 플레이어 Animator 관리
/// </summary>
public class PlayerAnimator
{
	public Player player { get; set; }
    public Animator animator { get; set; }

    // 상태 머신들 
    public PlayerStateMachineBase[] stateMachine { get; set; }

    /// <summary>
    /// Override controller used only for the director staging mode.
    /// </summary>
    public AnimatorOverrideController myOverrideController { get; set; }//감독 연출모드 전용 컨트롤러
}
