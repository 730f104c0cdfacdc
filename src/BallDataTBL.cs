using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 구종별 공 궤적 (TBL/BallDataTBL) : 한 줄에 구종 ID, AI 여부, 속도 범위, 화면 속도 비율, 웨이 포인트 수와
/// 웨이 포인트마다 x y z.
/// </summary>
public class BallDataTBL : LineTBL<BallDataTBL>
{
	Dictionary<int, BallData> dicAI = new Dictionary<int, BallData>();
	Dictionary<int, BallData> dicManual = new Dictionary<int, BallData>();

	public override int length { get { return dicAI.Count + dicManual.Count; } }

	public override void Destroy()
	{
		dicAI.Clear();
		dicManual.Clear();
	}

	protected override void ReadRow(string[] data)
	{
		int iter = 0;
		BallData ball = new BallData();
		ball.uID = int.Parse(data[iter++]);
		ball.isAI = int.Parse(data[iter++]) != 0;
		ball.minSpeed = float.Parse(data[iter++], System.Globalization.CultureInfo.InvariantCulture);
		ball.maxSpeed = float.Parse(data[iter++], System.Globalization.CultureInfo.InvariantCulture);
		ball.throwViewThrowRatio = float.Parse(data[iter++], System.Globalization.CultureInfo.InvariantCulture);
		ball.count = int.Parse(data[iter++]);
		ball.SPMax = new Vector3[ball.count];
		for (int i = 0; i < ball.count; i++)
		{
			float x = float.Parse(data[iter++], System.Globalization.CultureInfo.InvariantCulture);
			float y = float.Parse(data[iter++], System.Globalization.CultureInfo.InvariantCulture);
			float z = float.Parse(data[iter++], System.Globalization.CultureInfo.InvariantCulture);
			ball.SPMax[i] = new Vector3(x, y, z);
		}
		(ball.isAI ? dicAI : dicManual)[ball.uID] = ball;
	}

	/// <summary>
	/// 구종의 공. 고른 쪽(AI/직접)에 없으면 다른 쪽의 것을 쓴다.
	/// </summary>
	public static BallData GetBallData(int uID, bool bAI = true)
	{
		BallData data = null;
		if ((bAI ? Inst.dicAI : Inst.dicManual).TryGetValue(uID, out data))
			return data;
		if ((bAI ? Inst.dicManual : Inst.dicAI).TryGetValue(uID, out data))
			return data;
		return null;
	}
}
