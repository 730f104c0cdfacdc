/// <summary>
/// 시즌 진행 단계. 선언 순서에 의존한다:
/// PennantRace 이하 = 정규 시즌, SeasonEnd 이하 = 페넌트레이스, 포스트시즌은 C -> B -> A -> S 로 연속.
/// </summary>
public enum SeasonSeries
{
    None = 0,
    PennantRace,
    RegularSeason = PennantRace,
    PennantResult,
    SeasonEnd,
    PostSeason_C,
    PostSeason_B,
    PostSeason_A,
    PostSeason_S,
    SeriesResult,
    WorldSeries,
}
