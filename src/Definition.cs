/// <summary>
/// 자주 쓰는 번호 (바운드 번호 등)
/// </summary>
public static class Definition
{
	public const int ZERO = 0;
	public const int ONE = 1;
}
