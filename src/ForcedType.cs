/// <summary>
/// 초보 배려 타구 : 안타로 만들지, 아웃으로 만들지
/// </summary>
public enum ForcedType
{
	Hit = 0,
	Out,
}
