/// <summary>
/// Numbers of ContentsColorTBL rows the store-like texts use (1: plain, 11: warning).
/// </summary>
public static class ContentsColorEnum
{
	public const int StoreColor1 = 7;
	public const int StoreColor11 = 15;
}
