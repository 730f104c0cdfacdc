/// <summary>
/// SeasonManager 의 진행 상태. 받은 패킷마다 OnStatus 로 바뀐다.
/// </summary>
public enum SeasonStatus
{
    None = 0,
    Create,
    Load_Schedule,
    Load_MyRecord,
    Load_AIRecord,
    Playing,
    MatchFinish,
    MatchResult,
    HRDerbyStart,
    HRDerbyFinish,
    HRDerbyResult,
    Result,
    Ending,
}
