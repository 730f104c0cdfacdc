namespace Match
{
    /// <summary>
    /// 경기에 걸린 미션. 컨텐츠가 DataManager 에 실어 GameManager 로 넘긴다.
    /// </summary>
    public class GameMission
    {
    }
}
