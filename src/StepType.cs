/// <summary>
/// 수비수 스텝 (애니메이터 StepType 값)
/// </summary>
public enum StepType
{
	NONE = 0,
	FRONT = 1,
	BACK = 2,
	SIDE = 3,
	STOP = 7,
}
