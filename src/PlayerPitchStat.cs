using System;

/// <summary>
/// 구종 하나의 능력치: 구종 ID 와 제구/구속/변화/구위. 구종 ID 가 0 이하이면 없는 구종이다.
/// </summary>
public class PlayerPitchStat
{
    public const int Control = 0;
    public const int Speed = 1;
    public const int Move = 2;
    public const int Power = 3;

    public int pitchID;
    public int[] pitchStat = new int[4];

    public bool isValid { get { return 0 < pitchID; } }

    public int control { get { return pitchStat[Control]; } set { pitchStat[Control] = value; } }
    public int speed { get { return pitchStat[Speed]; } set { pitchStat[Speed] = value; } }
    public int move { get { return pitchStat[Move]; } set { pitchStat[Move] = value; } }
    public int power { get { return pitchStat[Power]; } set { pitchStat[Power] = value; } }

    /// <summary>
    /// 네 능력치의 평균 (내림)
    /// </summary>
    public int average
    {
        get
        {
            int sum = 0;
            for (int i = 0; i < pitchStat.Length; i++)
                sum += pitchStat[i];
            return sum / pitchStat.Length;
        }
    }

    /// <summary>
    /// 능력치만 0 으로 (구종 ID 는 그대로)
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < pitchStat.Length; i++)
            pitchStat[i] = 0;
    }
}
