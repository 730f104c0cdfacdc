namespace Match
{
    /// <summary>
    /// 투구 코스 (스트라이크 존 9분할)
    /// </summary>
    public enum PitchCourse
    {
        Center = 0,
        Up,
        Down,
        Left,
        Right,
        LeftUp,
        LeftDown,
        RightUp,
        RightDown,
    }
}
