namespace Match
{
    /// <summary>
    /// 팀을 움직이는 쪽 : 사람(이 기기 또는 상대 기기) / AI
    /// </summary>
    public enum ControlType
    {
        Player = 0,
        AI,
    }
}
