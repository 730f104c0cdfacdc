namespace Match
{
    /// <summary>
    /// 베이스. 타자는 타석(Base_Box)에서 1, 2, 3루를 거쳐 홈(Base_H)으로 간다.
    /// </summary>
    public enum BaseType
    {
        Base_Box = 0,
        Base_1,
        Base_2,
        Base_3,
        Base_H,
        Max,
    }
}
