/// <summary>
/// 태그 포구 대기 (TagCatchWaitType 값) : 베이스에서 기다린다
/// </summary>
public enum E_TAG_CATCH_TYPE
{
	None = 0,
	Base = 1,
}
