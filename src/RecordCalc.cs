using System;

/// <summary>
/// 기록 계산 : 타수, 안타, 타율/출루율/장타율, 이닝(아웃 수로 보관), 평균자책점, 피안타율, WHIP.
/// 분모가 0 이면 0.
/// </summary>
public static class RecordCalc
{
	// 타수 = 타석 - 희생타 - 볼넷 - 사구
	public static int AB(int bat, int sacrificeHit, int balls, int ballD)
	{
		return Math.Max(0, bat - sacrificeHit - balls - ballD);
	}

	public static int HIT(int hit1, int hit2, int hit3, int homerun)
	{
		return hit1 + hit2 + hit3 + homerun;
	}

	// 사사구
	public static ushort BSD(int balls, int ballD)
	{
		return (ushort)Math.Max(0, balls + ballD);
	}

	public static float AVG(int hit, int ab)
	{
		return (0 < ab) ? (float)hit / ab : 0.0f;
	}

	// (안타 + 볼넷 + 사구) / (타수 + 볼넷 + 사구 + 희생타)
	public static float OBP(int hit, int ab, int balls, int ballD, int sacrificeHit)
	{
		int div = ab + balls + ballD + sacrificeHit;
		return (0 < div) ? (float)(hit + balls + ballD) / div : 0.0f;
	}

	// 루타 / 타수 (루타 = 안타 + 2루타 + 3루타 x 2 + 홈런 x 3)
	public static float SLG(int hit, int ab, int hit2, int hit3, int homerun)
	{
		return (0 < ab) ? (float)(hit + hit2 + hit3 * 2 + homerun * 3) / ab : 0.0f;
	}

	public static float OPS(float obp, float slg)
	{
		return obp + slg;
	}

	// 아웃 14 -> 4.67
	public static float Inning(int outs)
	{
		return outs / 3.0f;
	}

	// 아웃 14 -> "4 2/3"
	public static string InningString(int outs)
	{
		int inning = outs / 3;
		int rest = outs % 3;
		if (rest == 0)
			return inning.ToString();
		if (inning == 0)
			return string.Format("{0}/3", rest);
		return string.Format("{0} {1}/3", inning, rest);
	}

	// 9이닝 당 자책점
	public static float ERA(int game, int pRuns, int outs)
	{
		return (0 < outs) ? pRuns * 27.0f / outs : 0.0f;
	}

	// 피안타 / 상대타자
	public static float OBA(int pHit, int opponentBat)
	{
		return (0 < opponentBat) ? (float)pHit / opponentBat : 0.0f;
	}

	// (볼넷 + 피안타) / 이닝
	public static float WHIP(int game, int balls, int pHit, float inning)
	{
		return (0 < inning) ? (balls + pHit) / inning : 0.0f;
	}
}
