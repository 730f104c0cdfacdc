/// <summary>
/// 태그 포구 대기 (TagCatchWaitType 값) : 송구를 지켜본다
/// </summary>
public enum DEFENDER_TAG_REACT_TYPE
{
	None = 0,
	ThrowWatch = 2,
}
