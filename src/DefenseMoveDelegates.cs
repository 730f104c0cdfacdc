using UnityEngine;

/// <summary>
/// 수비수 이동/모션 컨트롤러가 수비 AI 로 되부르는 함수들
/// </summary>
public delegate void SetPosDelegate(Vector3 vPos);

public delegate void LookAtDelegate(Vector3 vPos);

public delegate Vector3 GetFrontDelegate();

public delegate void MotionTriggerDelegate(string TriggerName);
