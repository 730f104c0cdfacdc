using System;

/// <summary>
/// 선수 테이블(PlayerTBL)의 한 줄: 선수 한 명의 이름, 연도, 카드 종류, 포지션, 투타, 기본 능력치.
/// </summary>
public class PlayerData
{
    public int playerID;

    public string nameData = string.Empty;
    public string fullNameData = string.Empty;
    public string firstNameData = string.Empty;
    public string lastNameData = string.Empty;

    public int year;
    public int kind;
    public int teamID;

    /// <summary>
    /// 소속 팀 번호 (선수 테이블은 팀을 한 칸으로 가진다)
    /// </summary>
    public int teamNo { get { return teamID; } }
    public int backNO;
    public int mainPosition;

    /// <summary>
    /// 타격 손 (PlayerHand)
    /// </summary>
    public int hand;
    /// <summary>
    /// 투구 폼 (PlayerPitcherHand)
    /// </summary>
    public int handPitch;

    public int foreigner;
    public int human;
    public int partsID;
    public int hitParamID;
    public string playerPhoto = string.Empty;
    public string cheerSong = string.Empty;

    /// <summary>
    /// 기본 능력치 (PlayerAddStat 순서). 투구 능력치는 pitchStat 에 구종별로 있다.
    /// </summary>
    public int[] stats = new int[(int)PlayerAddStat.Max];

    /// <summary>
    /// 수비 위치별 적성 (PlayerPosition 순서)
    /// </summary>
    public int[] positionStats = new int[(int)PlayerPosition.SUB];

    public PlayerPitchStat[] pitchStat = NewPitchStats();

    /// <summary>
    /// 실제 시즌 기록 (PlayerBaseRecord 순서)
    /// </summary>
    public float[] baseRecord = new float[(int)PlayerBaseRecord.Max];

    public string name { get { return nameData; } }
    public string fullName { get { return string.IsNullOrEmpty(fullNameData) ? nameData : fullNameData; } }
    public string firstName { get { return firstNameData; } }
    public string lastName { get { return lastNameData; } }

    public bool isPitcher { get { return IsPitcherPosition((PlayerPosition)mainPosition); } }

    public static bool IsPitcherPosition(PlayerPosition position)
    {
        switch (position)
        {
            case PlayerPosition.P:
            case PlayerPosition.SP:
            case PlayerPosition.RP:
            case PlayerPosition.CP:
                return true;
        }
        return false;
    }

    static PlayerPitchStat[] NewPitchStats()
    {
        PlayerPitchStat[] stats = new PlayerPitchStat[(int)PitchType.Max];
        for (int i = 0; i < stats.Length; i++)
            stats[i] = new PlayerPitchStat();
        return stats;
    }
}
