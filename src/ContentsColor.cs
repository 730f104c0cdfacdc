/// <summary>
/// Numbers of ContentsColorTBL rows the equipment screens colour with.
/// </summary>
public static class ContentsColor
{
	public const int White = 7;
	public const int WhiteFF = 7;
	public const int GrayA0 = 4;
	public const int BG1 = 9;
	public const int Red = 15;
	public const int Lime = 18;
	public const int AtsMpGauge = 20;
}
