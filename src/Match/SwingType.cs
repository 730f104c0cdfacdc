namespace Match
{
    /// <summary>
    /// 타격 모션 (애니메이터 nSwingType). 헛스윙 삼진은 StrikeOut_Bunt 이상 StrikeOut_Swing 미만에서 고른다
    /// </summary>
    public enum SwingType
    {
        None = 0,
        Normal,
        Power,
        Big_Homerun,
        Super_Big_Homerun,
        PowerSwing,
        ST_HR,
        Foul,
        BuntSwing,
        BuntFoul,
        BuntHut,
        BuntOut,
        Hut_Top,
        Hut_Bottom,
        Hut_Left,
        Hut_Right,
        Hut_Center_1,
        Hut_Center_2,
        Hut_Center_3,
        StrikeOut_Bunt,
        StrikeOut_Swing,
        Homerun_Reach,
        Homerun_Miss,
    }
}
