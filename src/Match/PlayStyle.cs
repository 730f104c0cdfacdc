namespace Match
{
    /// <summary>
    /// 유저가 직접 하는 쪽 : 공수 모두, 공격만, 수비만
    /// </summary>
    public enum PlayStyle
    {
        All = 0,
        Attack,
        Defense,
    }
}
