/// <summary>
/// 구장의 홈 방향 (StadiumData.home)
/// </summary>
public enum HomeDirType
{
    Rightside = 0,
    Leftside,
}
