/// <summary>
/// 두 번째 수비수 포구 방식 (DefenseAI.CatchType 값). Auto 는 자동 포구 모션.
/// </summary>
public enum SecondManCatchType
{
	None = 0,
	Auto = 13,
}
