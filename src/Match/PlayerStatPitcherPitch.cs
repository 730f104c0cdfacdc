namespace Match
{
    /// <summary>
    /// 구종 하나의 능력치 종류 (PlayerPitchStat 의 순서)
    /// </summary>
    public enum PlayerStatPitcherPitch
    {
        Control = PlayerPitchStat.Control,
        Speed = PlayerPitchStat.Speed,
        Movement = PlayerPitchStat.Move,
        Power = PlayerPitchStat.Power,
    }
}
